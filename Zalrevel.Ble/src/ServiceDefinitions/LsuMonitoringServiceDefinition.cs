/*
 * Declares the LSU Monitoring BLE service, UUID 00004000, whose characteristics 00004001 to
 * 00004005 expose suction, battery, power and device-status data plus a status-changed flag. The
 * four structured readings decode into their own types through Create<T>, and the flag uses
 * CreateForBoolean. The class is not static, yet it holds only static readonly fields, initialized
 * once when the type is first used.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Lsu;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public class LsuMonitoringServiceDefinition
    {
        public static readonly string Name = "LSU Monitoring Service";
        public static readonly Guid Id = new ("00004000-D746-4092-84E7-DAD34863FE4A");
        
        public static readonly CharacteristicAccessService<LsuSuctionParameters> LsuSuctionParameters      = CharacteristicAccessService.Create<LsuSuctionParameters> (new Guid("00004001-D746-4092-84E7-DAD34863FE4A"), "Suction Parameters");
        public static readonly CharacteristicAccessService<LsuBatteryParameters> LsuBatteryParameters      = CharacteristicAccessService.Create<LsuBatteryParameters> (new Guid("00004002-D746-4092-84E7-DAD34863FE4A"), "Battery Parameters");
        public static readonly CharacteristicAccessService<LsuPowerParameters>   LsuPowerParameters        = CharacteristicAccessService.Create<LsuPowerParameters>   (new Guid("00004003-D746-4092-84E7-DAD34863FE4A"), "Power Parameters");
        public static readonly CharacteristicAccessService<LsuDeviceStatus>      LsuDeviceStatus           = CharacteristicAccessService.Create<LsuDeviceStatus>      (new Guid("00004004-D746-4092-84E7-DAD34863FE4A"), "Device Status");
        /// <summary>
        /// A separate boolean next to LsuDeviceStatus; the code links the two only by name and
        /// adjacent id, not by any shared state.
        /// </summary>
        public static readonly CharacteristicAccessService<bool>                 LsuDeviceStatusChanged    = CharacteristicAccessService.CreateForBoolean       (new Guid("00004005-D746-4092-84E7-DAD34863FE4A"), "Device Status Changed");
    }
}
