/*
 * Static descriptor, marked with ServiceDefinition, that names the Legacy DFU Service, gives its
 * GUID and lists three characteristics. The control point, packet and version characteristics all
 * stay raw byte arrays, so any parsing falls to the caller.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class LegacyDfuServiceDefinition
    {
        public static readonly string Name = "Legacy DFU Service";
        public static readonly Guid Id = new Guid("00001530-1212-EFDE-1523-785FEABCD123");

        /// <summary>
        /// The three characteristic GUIDs differ from the service Id only in their first group, so
        /// the whole set shares one base suffix.
        /// </summary>
        public static readonly CharacteristicAccessService<byte[]> LegacyDfuControlPoint = CharacteristicAccessService.CreateForByteArray(new Guid("00001531-1212-EFDE-1523-785FEABCD123"), "Legacy DFU Control Point");
        public static readonly CharacteristicAccessService<byte[]> LegacyDfuPacket = CharacteristicAccessService.CreateForByteArray(new Guid("00001532-1212-EFDE-1523-785FEABCD123"), "Legacy DFU Packet");
        public static readonly CharacteristicAccessService<byte[]> LegacyDfuVersion = CharacteristicAccessService.CreateForByteArray(new Guid("00001534-1212-EFDE-1523-785FEABCD123"), "Legacy DFU Version");
    }
}
