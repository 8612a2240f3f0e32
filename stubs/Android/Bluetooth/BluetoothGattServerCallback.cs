// Stand-in of Android.Bluetooth.BluetoothGattServerCallback (Mono.Android): the events of the phone's
// own GATT server. As on Android, the base methods do nothing; an app overrides the ones it needs.
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
    /// <summary>
    /// None of these requests can be answered, because the server stub offers no SendResponse or
    /// NotifyCharacteristicChanged, unlike Android's BluetoothGattServer.
    /// </summary>
    public abstract class BluetoothGattServerCallback : Java.Lang.Object
    {
        public virtual void OnConnectionStateChange(BluetoothDevice device, ProfileState status, ProfileState newState) { }

        public virtual void OnServiceAdded(GattStatus status, BluetoothGattService service) { }

        public virtual void OnCharacteristicReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattCharacteristic characteristic) { }

        public virtual void OnCharacteristicWriteRequest(BluetoothDevice device, int requestId, BluetoothGattCharacteristic characteristic, bool preparedWrite, bool responseNeeded, int offset, byte[] value) { }

        public virtual void OnDescriptorReadRequest(BluetoothDevice device, int requestId, int offset, BluetoothGattDescriptor descriptor) { }

        public virtual void OnDescriptorWriteRequest(BluetoothDevice device, int requestId, BluetoothGattDescriptor descriptor, bool preparedWrite, bool responseNeeded, int offset, byte[] value) { }

        public virtual void OnExecuteWrite(BluetoothDevice device, int requestId, bool execute) { }

        public virtual void OnNotificationSent(BluetoothDevice device, GattStatus status) { }

        public virtual void OnMtuChanged(BluetoothDevice device, int mtu) { }

        public virtual void OnPhyRead(BluetoothDevice device, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status) { }

        public virtual void OnPhyUpdate(BluetoothDevice device, ScanSettingsPhy txPhy, ScanSettingsPhy rxPhy, GattStatus status) { }
    }
}
