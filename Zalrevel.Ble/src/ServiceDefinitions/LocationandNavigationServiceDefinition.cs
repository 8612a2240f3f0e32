/*
 * Static class tagged ServiceDefinition that pairs the name "Location and Navigation" with one
 * fixed service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class LocationandNavigationServiceDefinition
    {
        public static readonly string Name = "Location and Navigation";
        public static readonly Guid Id = new Guid("00001819-0000-1000-8000-00805f9b34fb");
    }
}
