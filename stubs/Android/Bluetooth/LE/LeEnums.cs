// Stand-in of the Android.Bluetooth.LE enumerations (Mono.Android) that the callers use, with
// Android's values.
namespace Android.Bluetooth.LE
{
    /// <summary>
    /// Android's ScanMode also has Opportunistic (-1); this stub lists only three modes.
    /// </summary>
    public enum ScanMode
    {
        LowPower = 0,
        Balanced = 1,
        LowLatency = 2
    }

    public enum BluetoothScanMatchMode
    {
        Aggressive = 1
    }

    public enum ScanCallbackType
    {
        AllMatches = 1
    }

    public enum ScanFailure
    {
        AlreadyStarted = 1,
        ApplicationRegistrationFailed = 2,
        FeatureUnsupported = 4
    }

    public enum ScanSettingsPhy
    {
        Le1m = 1
    }

    public enum AdvertiseMode
    {
        LowPower = 0,
        Balanced = 1,
        LowLatency = 2
    }

    public enum AdvertiseTx
    {
        PowerMedium = 2
    }

    public enum AdvertiseFailure
    {
        AlreadyStarted = 3
    }
}
