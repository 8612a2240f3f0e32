/*
 * Static class tagged ServiceDefinition that pairs the display name "Body Composition" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class BodyCompositionServiceDefinition
    {
        public static readonly string Name = "Body Composition";
        public static readonly Guid Id = new Guid("0000181B-0000-1000-8000-00805f9b34fb");
    }
}
