using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Authentication of the CPRmeter 2: the key is written to Command and the reply read from
    /// Response.
    /// </summary>
    [ServiceDefinition]
    public static class CprMeterAuthenticationService
    {
        public static readonly string Name = "CPRmeter Authentication Service";
        public static readonly Guid Id = new ("00A000A0-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<byte[]> Command  = CharacteristicAccessService.CreateForByteArray(new Guid("00A000A1-D746-4092-84E7-DAD34863FE4A"), "Authentication Command");
        public static readonly CharacteristicAccessService<byte[]> Response = CharacteristicAccessService.CreateForByteArray(new Guid("00A000A2-D746-4092-84E7-DAD34863FE4A"), "Authentication Response");
    }
}
