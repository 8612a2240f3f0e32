using System;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// This machine has no settings screens to open; it prints what the phone would open.
    /// </summary>
    public class DeviceSettingNavigator : IDeviceSettingNavigator
    {
        public void NavigateToApplicationSettings() => AppInfo.ShowSettingsUI();

        public void NavigateToBluetoothSettings() => Console.WriteLine("[settings] would open the Bluetooth settings");
    }
}
