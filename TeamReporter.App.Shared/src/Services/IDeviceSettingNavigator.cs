namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Opens the phone's own settings screens.
    /// </summary>
    public interface IDeviceSettingNavigator
    {
        void NavigateToApplicationSettings();

        void NavigateToBluetoothSettings();
    }
}
