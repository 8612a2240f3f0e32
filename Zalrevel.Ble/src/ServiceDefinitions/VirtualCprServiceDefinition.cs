/*
 * Declares the Virtual CPR Service with two characteristics: a control value decoded as
 * VirtualCprControlEnum and a configuration record handled by VirtualCprConfiguration.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Virtual;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class VirtualCprServiceDefinition
    {
        public static readonly string Name = "Virtual CPR Service";
        public static readonly Guid Id = new Guid("00000300-D746-4092-84E7-DAD34863FE4A");

        public static readonly CharacteristicAccessService<VirtualCprControlEnum> VirtualCprControl = CharacteristicAccessService.CreateForEnum<VirtualCprControlEnum>(new Guid("00000301-D746-4092-84E7-DAD34863FE4A"), "Virtual CPR Control");
        /// <summary>
        /// VirtualCprConfiguration implements both the readable and the writable interfaces, so
        /// this characteristic's record can be encoded as well as decoded.
        /// </summary>
        public static readonly CharacteristicAccessService<VirtualCprConfiguration> VirtualCprConfiguration = CharacteristicAccessService.Create<VirtualCprConfiguration>(new Guid("00000302-D746-4092-84E7-DAD34863FE4A"), "Virtual CPR Configuration");
    }
}
