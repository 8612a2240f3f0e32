/*
 * Holds Bluetooth SIG UUID byte lengths, the payload limit for service UUIDs and the base-UUID
 * suffix; the uppercased suffix is used to build full GUIDs from short prefixes, here and in
 * ZalrevelConstants.
 */
using System;
using Zalrevel.Ble.Constants.Enums;
// ReSharper disable InconsistentNaming

namespace Zalrevel.Ble.Constants
{
    public static class BluetoothSigConstants
    {
        internal const int ShortUuidOf2BytesLength = 2;
        internal const int ShortUuidOf4BytesLength = 4;
        internal const int FullUuid16BytesLength = 16;

        public const byte MaxTotalServiceUUIDPayloadInBytes = 27;

        public static readonly string StandardGuidExtension =
            "-0000-1000-8000-00805f9b34fb".ToUpperInvariant();

        /// <summary>
        /// Relies on field initialisers running in textual order, so StandardGuidExtension must
        /// stay declared above this field.
        /// </summary>
        public static readonly Guid StandardBleGuidWithZeroedOutPrefix = new Guid("00000000" + StandardGuidExtension);

        public const string NotificationDescriptorId = "00002902-0000-1000-8000-00805f9b34fb";
    }
}
