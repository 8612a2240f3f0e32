/*
 * Static class tagged ServiceDefinition that pairs the display name "User Data" with one fixed
 * service Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class UserDataServiceDefinition
    {
        public static readonly string Name = "User Data";
        public static readonly Guid Id = new Guid("0000181C-0000-1000-8000-00805f9b34fb");
    }
}
