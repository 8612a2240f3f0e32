using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Describes one firmware module of the device; a device with several modules has one instance
    /// of this service per module.
    /// </summary>
    [ServiceDefinition]
    public static class ModuleInformationServiceDefinition
    {
        public static readonly string Name = "Module Information Service";
        public static readonly Guid Id = new ("00600060-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// Raw description, parsed by CanModuleDefinition.TryParseFromBytes.
        /// </summary>
        public static readonly CharacteristicAccessService<byte[]> ModuleDescription = CharacteristicAccessService.CreateForByteArray(new Guid("00600061-D746-4092-84E7-DAD34863FE4A"), "Module Description");
    }
}
