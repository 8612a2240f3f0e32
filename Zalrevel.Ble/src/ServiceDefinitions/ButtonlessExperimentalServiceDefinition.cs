/*
 * Static descriptor, marked with ServiceDefinition, that pairs the Experimental Buttonless DFU
 * Service name and GUID with a single characteristic, exposed as a raw byte array so callers get
 * its payload undecoded.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class ButtonlessExperimentalServiceDefinition
    {
        public static readonly string Name = "Experimental Buttonless DFU Service";
        public static readonly Guid Id = new Guid("8E400001-F315-4F60-9FB8-838830DAEA50");

        public static readonly CharacteristicAccessService<byte[]> ButtonlessExperimentalCharacteristic = CharacteristicAccessService.CreateForByteArray(new Guid("8E400001-F315-4F60-9FB8-838830DAEA50"), "Buttonless Experimental Characteristic");
    }
}
