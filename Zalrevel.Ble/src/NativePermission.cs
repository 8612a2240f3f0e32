using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble
{
    /// <summary>
    /// Runtime permissions of Android that the Bluetooth code needs.
    /// </summary>
    public static class NativePermission
    {
        /// <summary>
        /// True when the application holds the permission; a missing one is logged, and the
        /// Bluetooth call that needs it fails later.
        /// </summary>
        public static Task<bool> RequestPermissionAsync(string permission)
        {
            var isGranted = Application.Context.CheckSelfPermission(permission) == Permission.Granted;
            if (!isGranted)
            {
                Logger.Warn($"{permission} is not granted", LoggingFlags.Permission);
            }

            return Task.FromResult(isGranted);
        }
    }
}
