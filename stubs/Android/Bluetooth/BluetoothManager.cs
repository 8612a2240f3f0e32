// Stand-in of Android.Bluetooth.BluetoothManager (Mono.Android), reached through
// Context.GetSystemService("bluetooth"). Its adapter talks to the simulated manikins
// (see Simulation/SimulatedManikin.cs for the setting that names them).
using Android.Content;

namespace Android.Bluetooth
{
    public sealed class BluetoothManager : Java.Lang.Object
    {
        internal BluetoothManager()
        {
            Adapter = new BluetoothAdapter();
        }

        public BluetoothAdapter Adapter { get; }

        public ProfileState GetConnectionState(BluetoothDevice device, ProfileType profile)
        {
            return Adapter.GetConnectionState(device);
        }

        public BluetoothGattServer OpenGattServer(Context context, BluetoothGattServerCallback callback)
        {
            return new BluetoothGattServer(callback);
        }
    }
}
