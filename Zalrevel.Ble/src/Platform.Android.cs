/*
 * Opens the system Bluetooth settings screen from the application context.
 */
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Locations;
using Android.Provider;

namespace Zalrevel.Ble
{
    public static class Platform
    {
        public static Task OpenBluetoothSettingsPageAsync()
        {
            var intent = new Intent(Settings.ActionBluetoothSettings);
            // NewTask is needed because Application.Context is not an Activity, and the returned
            // task completes without waiting for the user.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.NoHistory);
            intent.AddFlags(ActivityFlags.ExcludeFromRecents);
            Application.Context.StartActivity(intent);

            return Task.CompletedTask;
        }
    }
}
