using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Settings of the device itself, such as the name it advertises.
    /// </summary>
    [ServiceDefinition]
    public static class DeviceServiceDefinition
    {
        public static readonly string Name = "Device Service";
        public static readonly Guid Id = new ("00800080-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<string> DeviceName = CharacteristicAccessService.CreateForUtf8String(new Guid("00800081-D746-4092-84E7-DAD34863FE4A"), "Device Name");
    }
}
