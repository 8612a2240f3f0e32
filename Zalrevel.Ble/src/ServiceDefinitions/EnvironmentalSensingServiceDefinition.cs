/*
 * Static class tagged ServiceDefinition that pairs the display name "Environmental Sensing" with
 * one fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class EnvironmentalSensingServiceDefinition
    {
        public static readonly string Name = "Environmental Sensing";
        public static readonly Guid Id = new Guid("0000181A-0000-1000-8000-00805f9b34fb");
    }
}
