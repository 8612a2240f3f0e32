/*
 * Static class tagged ServiceDefinition that pairs the display name "Heart Rate" with one fixed
 * service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class HeartRateServiceDefinition
    {
        public static readonly string Name = "Heart Rate";
        public static readonly Guid Id = new Guid("0000180D-0000-1000-8000-00805f9b34fb");
    }
}
