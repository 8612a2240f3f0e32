/*
 * Static class tagged ServiceDefinition that pairs the name "Phone Alert Status Service" with one
 * fixed Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class PhoneAlertStatusServiceDefinition
    {
        public static readonly string Name = "Phone Alert Status Service";
        public static readonly Guid Id = new Guid("0000180E-0000-1000-8000-00805f9b34fb");
    }
}
