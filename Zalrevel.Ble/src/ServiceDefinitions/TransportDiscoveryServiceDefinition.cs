/*
 * Static class tagged ServiceDefinition that pairs the display name "Transport Discovery" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class TransportDiscoveryServiceDefinition
    {
        public static readonly string Name = "Transport Discovery";
        public static readonly Guid Id = new Guid("00001824-0000-1000-8000-00805f9b34fb");
    }
}
