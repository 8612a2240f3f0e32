/*
 * Static class tagged ServiceDefinition that pairs the display name "Bond Management Service" with
 * one fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class BondManagementServiceDefinition
    {
        public static readonly string Name = "Bond Management Service";
        public static readonly Guid Id = new Guid("0000181E-0000-1000-8000-00805f9b34fb");
    }
}
