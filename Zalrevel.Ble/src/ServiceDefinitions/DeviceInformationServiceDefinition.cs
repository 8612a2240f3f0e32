/*
 * Binds the standard Device Information service and four of its characteristics to typed values:
 * the serial number and hardware revision are strings, and the firmware and software revisions are
 * System.Version.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Constants;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// The Bluetooth SIG Device Information Service; its texts are UTF-8.
    /// </summary>
    [ServiceDefinition]
    public static class DeviceInformationServiceDefinition
    {
        public static readonly string Name = "Device Information Service";
        /// <summary>
        /// Each standard id is built by putting the eight-hex-digit short id in front of the shared
        /// Bluetooth SIG suffix. The joined text must parse as a GUID; otherwise the static
        /// initializer throws and every later use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        public static readonly Guid Id = new Guid("0000180A" + BluetoothSigConstants.StandardGuidExtension);

        public static readonly CharacteristicAccessService<string>  SerialNumber     = CharacteristicAccessService.CreateForUtf8String(new Guid("00002A25" + BluetoothSigConstants.StandardGuidExtension), "Serial Number String");
        /// <summary>
        /// The firmware and software revisions use CreateForVersion, while the serial number and
        /// hardware revision stay plain UTF-8 strings.
        /// </summary>
        public static readonly CharacteristicAccessService<Version> FirmwareRevision = CharacteristicAccessService.CreateForVersion(new Guid("00002A26" + BluetoothSigConstants.StandardGuidExtension), "Firmware Revision String");
        public static readonly CharacteristicAccessService<string>  HardwareRevision = CharacteristicAccessService.CreateForUtf8String(new Guid("00002A27" + BluetoothSigConstants.StandardGuidExtension), "Hardware Revision String");
        public static readonly CharacteristicAccessService<Version> SoftwareRevision = CharacteristicAccessService.CreateForVersion(new Guid("00002A28" + BluetoothSigConstants.StandardGuidExtension), "Software Revision String");
    }
}
