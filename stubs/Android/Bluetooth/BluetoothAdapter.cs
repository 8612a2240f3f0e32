// Stand-in of Android.Bluetooth.BluetoothAdapter (Mono.Android): the phone's Bluetooth radio. It is on;
// the manikins in range are the simulated ones named by the MANIKIN_SESSION_FILE setting.
using System.Collections.Generic;
using System.Linq;
using Android.Bluetooth.LE;

namespace Android.Bluetooth
{
    /// <summary>
    /// Keeps the radio on from the start. Enable sets On at once with no broadcast, while Android
    /// turns the radio on asynchronously and broadcasts ACTION_STATE_CHANGED.
    /// </summary>
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        private readonly Dictionary<string, BluetoothDevice> _devices = new();
        private readonly List<BluetoothGatt> _gatts = new();
        private readonly BluetoothLeScanner _scanner;
        private readonly BluetoothLeAdvertiser _advertiser = new();

        internal BluetoothAdapter()
        {
            Manikins = SimulatedManikin.LoadFromSetting();
            _scanner = new BluetoothLeScanner(this);
        }

        internal IReadOnlyList<SimulatedManikin> Manikins { get; }

        public State State { get; private set; } = State.On;

        public bool IsEnabled => State == State.On;

        /// <summary>
        /// Classic (BR/EDR) discovery; only LE scanning exists here.
        /// </summary>
        public bool IsDiscovering => false;

        public ScanMode ScanMode => IsEnabled ? ScanMode.Connectable : ScanMode.None;

        /// <summary>
        /// Always true here, while on Android it depends on the hardware.
        /// </summary>
        public bool IsMultipleAdvertisementSupported => true;

        public bool Enable()
        {
            State = State.On;
            return true;
        }

        /// <summary>
        /// Null while the radio is off, as on Android.
        /// </summary>
        public BluetoothLeScanner BluetoothLeScanner => IsEnabled ? _scanner : null;

        public BluetoothLeAdvertiser BluetoothLeAdvertiser => IsEnabled ? _advertiser : null;

        internal BluetoothDevice GetRemoteDevice(string address)
        {
            lock (_devices)
            {
                if (!_devices.TryGetValue(address, out var device))
                {
                    device = new BluetoothDevice(this, address);
                    _devices.Add(address, device);
                }

                return device;
            }
        }

        internal SimulatedManikin FindManikin(string address) => Manikins.FirstOrDefault(m => m.Address == address);

        internal void Register(BluetoothGatt gatt)
        {
            lock (_gatts) _gatts.Add(gatt);
        }

        internal void Unregister(BluetoothGatt gatt)
        {
            lock (_gatts) _gatts.Remove(gatt);
        }

        internal ProfileState GetConnectionState(BluetoothDevice device)
        {
            lock (_gatts)
            {
                return _gatts.Any(g => g.Device.Address == device?.Address && g.State == ProfileState.Connected)
                    ? ProfileState.Connected
                    : ProfileState.Disconnected;
            }
        }
    }
}
