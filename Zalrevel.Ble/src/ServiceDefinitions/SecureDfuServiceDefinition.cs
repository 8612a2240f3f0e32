/*
 * Static descriptor, marked with ServiceDefinition, that names the Secure DFU Service and declares
 * four characteristics: control point, packet, and two buttonless variants. Every characteristic
 * is exposed as a raw byte array with no typed decoding, and each uses its own full GUID.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class SecureDfuServiceDefinition
    {
        public static readonly string Name = "Secure DFU Service";
        /// <summary>
        /// The Guid string is built by joining a short prefix to
        /// BluetoothSigConstants.StandardGuidExtension; if the joined text is not a valid Guid
        /// format, the constructor throws while the static class initializes.
        /// </summary>
        public static readonly Guid Id = new Guid("0000FE59" + BluetoothSigConstants.StandardGuidExtension);

        public static readonly CharacteristicAccessService<byte[]> SecureDfuControlPoint = CharacteristicAccessService.CreateForByteArray(new Guid("8EC90001-F315-4F60-9FB8-838830DAEA50"), "Secure DFU Control Point");
        public static readonly CharacteristicAccessService<byte[]> SecureDfuPacket = CharacteristicAccessService.CreateForByteArray(new Guid("8EC90002-F315-4F60-9FB8-838830DAEA50"), "Secure DFU Packet");
        public static readonly CharacteristicAccessService<byte[]> ButtonlessWithBonds = CharacteristicAccessService.CreateForByteArray(new Guid("8EC90004-F315-4F60-9FB8-838830DAEA50"), "Buttonless With Bonds");
        public static readonly CharacteristicAccessService<byte[]> ButtonlessWithoutBonds = CharacteristicAccessService.CreateForByteArray(new Guid("8EC90003-F315-4F60-9FB8-838830DAEA50"), "Buttonless Without Bonds");
    }
}
