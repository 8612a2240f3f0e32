/*
 * Static class tagged ServiceDefinition that pairs the display name "Insulin Delivery" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class InsulinDeliveryServiceDefinition
    {
        public static readonly string Name = "Insulin Delivery";
        public static readonly Guid Id = new Guid("0000183A-0000-1000-8000-00805f9b34fb");
    }
}
