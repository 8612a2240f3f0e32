/*
 * Static class tagged ServiceDefinition that pairs the display name "Health Thermometer" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class HealthThermometerServiceDefinition
    {
        public static readonly string Name = "Health Thermometer";
        public static readonly Guid Id = new Guid("00001809-0000-1000-8000-00805f9b34fb");
    }
}
