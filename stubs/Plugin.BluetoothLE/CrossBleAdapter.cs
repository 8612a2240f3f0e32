// Stand-in of Plugin.BluetoothLE.CrossBleAdapter: the device's one Bluetooth adapter.
namespace Plugin.BluetoothLE
{
    public static class CrossBleAdapter
    {
        public static Adapter Current { get; } = new Adapter();
    }
}
