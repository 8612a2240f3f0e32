// Stand-in of Android.Bluetooth.LE.ScanResult (Mono.Android): one advertisement received.
namespace Android.Bluetooth.LE
{
    public sealed class ScanResult : Java.Lang.Object
    {
        /// <summary>
        /// Internal here, unlike Android's public constructors, which also take a timestamp.
        /// </summary>
        internal ScanResult(BluetoothDevice device, int rssi, ScanRecord scanRecord, bool isConnectable)
        {
            Device = device;
            Rssi = rssi;
            ScanRecord = scanRecord;
            IsConnectable = isConnectable;
        }

        public BluetoothDevice Device { get; }

        public int Rssi { get; }

        public ScanRecord ScanRecord { get; }

        public bool IsConnectable { get; }
    }
}
