/*
 * Declares the LSU Statistics BLE service, UUID 00004020, with a control point at 00004021, its
 * response at 00004022 and the device statistics record at 00004023. Each is a typed
 * CharacteristicAccessService built once through Create<T> as a static readonly field.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Lsu;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public class LsuStatisticsServiceDefinition
    {
        public static readonly string Name = "LSU Statistics Service";
        public static readonly Guid Id = new ("00004020-D746-4092-84E7-DAD34863FE4A");
        
        /// <summary>
        /// Control point and response are separate characteristics with their own types; nothing
        /// here pairs a request with its response, so callers must do that.
        /// </summary>
        public static readonly CharacteristicAccessService<LsuStatisticsControlPoint>         DeviceStatisticsControlPoint         = CharacteristicAccessService.Create<LsuStatisticsControlPoint>        (new Guid("00004021-D746-4092-84E7-DAD34863FE4A"), "Device Statistics Control Point");
        public static readonly CharacteristicAccessService<LsuStatisticsControlPointResponse> DeviceStatisticsControlPointResponse = CharacteristicAccessService.Create <LsuStatisticsControlPointResponse>(new Guid("00004022-D746-4092-84E7-DAD34863FE4A"), "Device Statistics Control Point Response");
        public static readonly CharacteristicAccessService<LsuDeviceStatistics>               LsuDeviceStatistics                  = CharacteristicAccessService.Create<LsuDeviceStatistics>              (new Guid("00004023-D746-4092-84E7-DAD34863FE4A"), "Device Statistics");
    }
}
