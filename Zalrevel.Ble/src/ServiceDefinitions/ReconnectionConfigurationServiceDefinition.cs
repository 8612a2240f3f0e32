/*
 * Static class tagged ServiceDefinition that pairs the display name "Reconnection Configuration"
 * with one fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class ReconnectionConfigurationServiceDefinition
    {
        public static readonly string Name = "Reconnection Configuration";
        public static readonly Guid Id = new Guid("00001829-0000-1000-8000-00805f9b34fb");
    }
}
