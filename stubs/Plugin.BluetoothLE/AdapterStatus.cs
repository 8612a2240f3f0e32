// Stand-in of Plugin.BluetoothLE.AdapterStatus: the Bluetooth adapter's states.
namespace Plugin.BluetoothLE
{
    public enum AdapterStatus
    {
        Unknown,
        Resetting,
        Unsupported,
        Unauthorized,
        PoweredOff,
        PoweredOn
    }
}
