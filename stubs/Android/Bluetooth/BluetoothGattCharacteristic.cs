// Stand-in of Android.Bluetooth.BluetoothGattCharacteristic (Mono.Android): the phone's copy of a
// characteristic of the manikin. Its value is the last one read, notified or set for writing; every
// GetValue returns a new array. A notifying characteristic has its client configuration descriptor.
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Util;

namespace Android.Bluetooth
{
    public sealed class BluetoothGattCharacteristic : Java.Lang.Object
    {
        private const string ClientConfigurationDescriptor = "00002902-0000-1000-8000-00805f9b34fb";

        private readonly List<BluetoothGattDescriptor> _descriptors = new();
        private byte[] _value;

        internal BluetoothGattCharacteristic(BluetoothGattService service, SimulatedManikin.Attribute remote)
        {
            Service = service;
            Remote = remote;
            Uuid = UUID.FromString(remote.Id.ToString());
            Properties = remote.Properties;
            WriteType = Properties.HasFlag(GattProperty.WriteNoResponse) && !Properties.HasFlag(GattProperty.Write)
                ? GattWriteType.NoResponse
                : GattWriteType.Default;
            if (Properties.HasFlag(GattProperty.Notify) || Properties.HasFlag(GattProperty.Indicate))
            {
                _descriptors.Add(new BluetoothGattDescriptor(this, UUID.FromString(ClientConfigurationDescriptor)));
            }
        }

        internal SimulatedManikin.Attribute Remote { get; }

        public UUID Uuid { get; }

        public BluetoothGattService Service { get; }

        public GattProperty Properties { get; }

        public GattWriteType WriteType { get; set; }

        internal bool NotificationsEnabled { get; set; }

        /// <summary>
        /// Whether notifications or indications are on in the descriptor written to the manikin.
        /// </summary>
        internal bool IsSubscribedOnDevice => _descriptors.Any(d => (d.WrittenValue.FirstOrDefault() & 0x03) != 0);

        public bool SetValue(byte[] value)
        {
            lock (this) _value = value?.ToArray();
            return true;
        }

        public byte[] GetValue()
        {
            lock (this) return _value?.ToArray();
        }

        public BluetoothGattDescriptor GetDescriptor(UUID uuid) => _descriptors.FirstOrDefault(d => d.Uuid.Equals(uuid));
    }
}
