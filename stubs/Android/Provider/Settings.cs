// Stand-in of Android.Provider.Settings (Mono.Android): the settings page actions the callers open.
namespace Android.Provider
{
    public partial class Settings
    {
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
    }
}
