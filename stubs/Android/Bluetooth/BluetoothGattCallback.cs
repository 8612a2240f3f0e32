// Stand-in of Android.Bluetooth.BluetoothGattCallback (Mono.Android): the events of a GATT client
// connection. As on Android, the base methods do nothing; an app overrides the ones it needs.
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
    /// <summary>
    /// Android's overloads of OnCharacteristicChanged, OnCharacteristicRead and OnDescriptorRead
    /// that also pass the value are not declared here, and neither is OnServiceChanged.
    /// </summary>
    public abstract class BluetoothGattCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothGatt gatt, GattStatus status, ProfileState newState) { }

        public virtual void OnServicesDiscovered(BluetoothGatt gatt, GattStatus status) { }

        public virtual void OnCharacteristicRead(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }

        public virtual void OnCharacteristicWrite(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic, GattStatus status) { }

        public virtual void OnCharacteristicChanged(BluetoothGatt gatt, BluetoothGattCharacteristic characteristic) { }

        public virtual void OnDescriptorRead(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status) { }

        public virtual void OnDescriptorWrite(BluetoothGatt gatt, BluetoothGattDescriptor descriptor, GattStatus status) { }

        public virtual void OnReadRemoteRssi(BluetoothGatt gatt, int rssi, GattStatus status) { }

        public virtual void OnMtuChanged(BluetoothGatt gatt, int mtu, GattStatus status) { }

        public virtual void OnPhyRead(BluetoothGatt gatt, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status) { }

        public virtual void OnPhyUpdate(BluetoothGatt gatt, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status) { }

        public virtual void OnReliableWriteCompleted(BluetoothGatt gatt, GattStatus status) { }
    }
}
