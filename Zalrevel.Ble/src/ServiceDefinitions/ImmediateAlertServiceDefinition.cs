/*
 * Static class tagged ServiceDefinition that pairs the display name "Immediate Alert" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class ImmediateAlertServiceDefinition
    {
        public static readonly string Name = "Immediate Alert";
        public static readonly Guid Id = new Guid("00001802-0000-1000-8000-00805f9b34fb");
    }
}
