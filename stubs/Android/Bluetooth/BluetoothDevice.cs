// Stand-in of Android.Bluetooth.BluetoothDevice (Mono.Android): a remote device seen by the scanner.
// Bonding changes are broadcast to the registered receivers, as on Android.
using System.Threading.Tasks;
using Android.Content;

namespace Android.Bluetooth
{
    public sealed class BluetoothDevice : Java.Lang.Object
    {
        public const string ActionBondStateChanged = "android.bluetooth.device.action.BOND_STATE_CHANGED";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        private readonly BluetoothAdapter _adapter;

        internal BluetoothDevice(BluetoothAdapter adapter, string address)
        {
            _adapter = adapter;
            Address = address;
        }

        public string Address { get; }

        public string Name => _adapter.FindManikin(Address)?.Name;

        public Bond BondState { get; private set; } = Bond.None;

        /// <summary>
        /// Starts bonding and reports whether it could start; the result comes by broadcast.
        /// </summary>
        public bool CreateBond()
        {
            if (BondState != Bond.None) return false;

            SetBondState(Bond.Bonding);
            Task.Run(() => SetBondState(_adapter.FindManikin(Address) != null ? Bond.Bonded : Bond.None));
            return true;
        }

        /// <summary>
        /// Hidden on Android; reached by reflection.
        /// </summary>
        private bool removeBond()
        {
            if (BondState == Bond.None) return false;

            SetBondState(Bond.None);
            return true;
        }

        private void SetBondState(Bond state)
        {
            BondState = state;
            Context.SendBroadcast(new Intent(ActionBondStateChanged).PutExtra(ExtraDevice, this));
        }

        public BluetoothGatt ConnectGatt(Context context, bool autoConnect, BluetoothGattCallback callback, BluetoothTransports transport)
        {
            var gatt = new BluetoothGatt(_adapter, this, callback, _adapter.FindManikin(Address));
            gatt.Connect();
            return gatt;
        }

        public override string ToString() => Address;
    }
}
