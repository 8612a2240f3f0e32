// Stand-in of Android.Bluetooth.BluetoothGattDescriptor (Mono.Android): a descriptor of a
// characteristic; the value set locally reaches the manikin when it is written.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothGattDescriptor : Java.Lang.Object
    {
        private byte[] _value;

        internal BluetoothGattDescriptor(BluetoothGattCharacteristic characteristic, UUID uuid)
        {
            Characteristic = characteristic;
            Uuid = uuid;
        }

        public static IList<byte> EnableNotificationValue => new byte[] { 0x01, 0x00 };

        public static IList<byte> EnableIndicationValue => new byte[] { 0x02, 0x00 };

        public UUID Uuid { get; }

        public BluetoothGattCharacteristic Characteristic { get; }

        /// <summary>
        /// The value the manikin holds, from the last write of this descriptor.
        /// </summary>
        internal byte[] WrittenValue { get; set; } = Array.Empty<byte>();

        public bool SetValue(byte[] value)
        {
            _value = value?.ToArray();
            return true;
        }

        public byte[] GetValue() => _value?.ToArray();
    }
}
