using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Present on devices that must be authenticated before use: the key is written to Authenticate
    /// and the outcome read from Authentication Status.
    /// </summary>
    [ServiceDefinition]
    public static class AuthenticationServiceDefinition
    {
        public static readonly string Name = "Authentication Service";
        public static readonly Guid Id = new ("00700070-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<byte[]>               Authenticate         = CharacteristicAccessService.CreateForByteArray(new Guid("00700071-D746-4092-84E7-DAD34863FE4A"), "Authenticate");
        public static readonly CharacteristicAccessService<AuthenticationStatus> AuthenticationStatus = CharacteristicAccessService.CreateForEnum<AuthenticationStatus>(new Guid("00700072-D746-4092-84E7-DAD34863FE4A"), "Authentication Status");
    }
}
