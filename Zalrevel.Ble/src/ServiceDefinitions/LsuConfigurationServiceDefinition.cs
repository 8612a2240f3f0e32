/*
 * Declares the LSU Configuration BLE service: its name, UUID 00004030 and three characteristics at
 * 00004031 to 00004033, all ending in D746-4092-84E7-DAD34863FE4A. Date-time and serial-number
 * settings use their own types through Create<T>, and flight mode goes through CreateForEnum with
 * LsuFlightModeCode. Every member is static and readonly and is set once on first use of the
 * class.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Lsu;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public class LsuConfigurationServiceDefinition
    {
        public static readonly string Name = "LSU Configuration Service";
        public static readonly Guid Id = new ("00004030-D746-4092-84E7-DAD34863FE4A");
        
        public static readonly CharacteristicAccessService<LsuDeviceDateTimeConfiguration>  LsuDeviceDateTimeConfiguration = CharacteristicAccessService.Create <LsuDeviceDateTimeConfiguration> (new Guid("00004031-D746-4092-84E7-DAD34863FE4A"), "Device DateTime Configuration");
        public static readonly CharacteristicAccessService<LsuSerialNumberConfiguration>  LsuSerialNumberConfiguration  = CharacteristicAccessService.Create <LsuSerialNumberConfiguration> (new Guid("00004032-D746-4092-84E7-DAD34863FE4A"), "SerialNumber Configuration");
        public static readonly CharacteristicAccessService<LsuFlightModeCode>             LsuFlightModeConfiguration   = CharacteristicAccessService.CreateForEnum<LsuFlightModeCode>(new Guid("00004033-D746-4092-84E7-DAD34863FE4A"), "Flight Mode Configuration");
    }
}
