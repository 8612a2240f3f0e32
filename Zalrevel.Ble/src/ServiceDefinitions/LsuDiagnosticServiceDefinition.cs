/*
 * Declares the LSU Diagnostic BLE service, UUID 00004010, with override settings for suction and
 * charging and an IO control point paired with a response characteristic. Each entry binds a UUID
 * and a label to a typed CharacteristicAccessService through Create<T>; all fields are static
 * readonly and are initialized once, in declaration order, when the class is first used.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Lsu;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public class LsuDiagnosticServiceDefinition
    {
        public static readonly string Name = "LSU Diagnostic Service";
        public static readonly Guid Id = new ("00004010-D746-4092-84E7-DAD34863FE4A");
        
        public static readonly CharacteristicAccessService<LsuSuctionControlOverride>         LsuSuctionControlOverride        = CharacteristicAccessService.Create<LsuSuctionControlOverride> (new Guid("00004011-D746-4092-84E7-DAD34863FE4A"), "Suction Control Override");
        public static readonly CharacteristicAccessService<LsuChargingControlOverride>       LsuChargingControlOverride       = CharacteristicAccessService.Create<LsuChargingControlOverride>(new Guid("00004012-D746-4092-84E7-DAD34863FE4A"), "Charging Control Override");
        public static readonly CharacteristicAccessService<LsuDiagnosticIoControlPoint>       LsuDiagnosticIoControlPoint      = CharacteristicAccessService.Create<LsuDiagnosticIoControlPoint>(new Guid("00004013-D746-4092-84E7-DAD34863FE4A"), "IO Control Point");
        /// <summary>
        /// The response uses 00004043, outside the 00004011–00004013 run of the other
        /// characteristics here, so its id cannot be worked out by counting on from the control
        /// point.
        /// </summary>
        public static readonly CharacteristicAccessService<LsuDiagnosticIoControlPointResponse> LsuDiagnosticIoControlPointResponse= CharacteristicAccessService.Create <LsuDiagnosticIoControlPointResponse>(new Guid("00004043-D746-4092-84E7-DAD34863FE4A"), "IO Control Point Response");
    }
}
