// Stand-in of Android.Bluetooth.BluetoothGattServer (Mono.Android): the phone's own GATT server. No
// simulated device connects to the phone, so it only holds its callback until it is closed.
namespace Android.Bluetooth
{
    public sealed class BluetoothGattServer : Java.Lang.Object
    {
        internal BluetoothGattServer(BluetoothGattServerCallback callback)
        {
            Callback = callback;
        }

        internal BluetoothGattServerCallback Callback { get; private set; }

        public void Close()
        {
            Callback = null;
        }
    }
}
