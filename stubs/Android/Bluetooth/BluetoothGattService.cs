// Stand-in of Android.Bluetooth.BluetoothGattService (Mono.Android): a service found by discovery.
using System.Collections.Generic;
using Java.Util;

namespace Android.Bluetooth
{
    /// <summary>
    /// Apps cannot build services here, while Android offers a public constructor and
    /// AddCharacteristic.
    /// </summary>
    public sealed class BluetoothGattService : Java.Lang.Object
    {
        private readonly List<BluetoothGattCharacteristic> _characteristics = new();

        internal BluetoothGattService(UUID uuid, int instanceId)
        {
            Uuid = uuid;
            InstanceId = instanceId;
        }

        public UUID Uuid { get; }

        public int InstanceId { get; }

        public IList<BluetoothGattCharacteristic> Characteristics => _characteristics.AsReadOnly();

        internal void Add(BluetoothGattCharacteristic characteristic) => _characteristics.Add(characteristic);
    }
}
