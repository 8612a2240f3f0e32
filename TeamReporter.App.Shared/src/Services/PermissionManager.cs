using System;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.ConnectionModule;
using TeamReporter.App.Shared.Localization.TrainingSettingsModule;
using TeamReporter.App.Shared.Models.Common;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;
using Xamarin.Forms;
using PermissionStatus = Xamarin.Essentials.PermissionStatus;

namespace TeamReporter.App.Shared.Services
{
    public class PermissionManager
    {
        #region Singleton init

        private readonly IAlertDialogService alertDialogService;

        /// <summary>
        /// Created when the type is first used. The constructor resolves from App.Container, so the
        /// container must be built before Current is first read.
        /// </summary>
        public static PermissionManager Current { get; } = new PermissionManager();

        /// <summary>
        /// Private, so Current is the only instance and every caller shares one dialog service.
        /// </summary>
        private PermissionManager()
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
        }
        #endregion

        /// <summary>
        /// Check current permission; if this permission isn't granted, system popup is displayed with confirm and cancel button
        /// </summary>
        /// <param name="permission">Permission to checks and request; Permission classes are from Essentials package</param>
        /// <returns>Current status after proccess</returns>
        [AsyncErrorHandler]
        public async Task<PermissionStatus> CheckAndRequestPermissionAsync(Xamarin.Essentials.Permissions.BasePlatformPermission permission)
        {
            // Checking first means an already granted permission never triggers the system prompt.
            var status = await permission.CheckStatusAsync();

            // Any status other than Granted, including Unknown or Restricted, leads to a system
            // request.
            if (status != PermissionStatus.Granted)
            {
                status = await permission.RequestAsync();
            }

            return status;
        }

        /// <summary>
        /// Check and request current permission; if this permission isn't granted afterwards, popup with permission required is displayed
        /// and app settings are opened when the user confirms it
        /// </summary>
        /// <param name="permission">Permission to checks and request; Permission classes are from Essentials package</param>
        /// <returns> Current status after proccess</returns>
        [AsyncErrorHandler]
        public async Task<PermissionStatus> RequestPermissionAndCustomPopupAfter(Xamarin.Essentials.Permissions.BasePlatformPermission permission)
        {
            // No custom popup appears when the system request grants the permission.
            var status = await CheckAndRequestPermissionAsync(permission);

            if (PermissionStatus.Granted != status)
            {
                // The alert opens app settings if confirmed, but this method does not wait for the
                // user to return or re-read the status.
                await ShowCustomPermissionAlert(permission);
                // Any non-granted result is reported as Denied, even if the system returned
                // something else.
                status = PermissionStatus.Denied;
            }

            return status;
        }

        /// <summary>
        /// Check current permission; if this permission isn't granted; popup with permission required is displayed first
        /// After confirming this popup, system request permission popup is displayed; if permission is still not granted, popup with permission required is displayed again
        /// </summary>
        /// <param name="permission">Permission to checks and request; Permission classes are from Essentials package</param>
        /// <returns> Current status after proccess</returns>
        [AsyncErrorHandler]
        public async Task<PermissionStatus> RequestPermissionAndCustomPopupBeforeAndAfter(Xamarin.Essentials.Permissions.BasePlatformPermission permission)
        {
            PermissionStatus status = await permission.CheckStatusAsync();

            if (status != PermissionStatus.Granted)
            {
                // This explanation is shown before the system prompt, without redirecting to
                // settings. If the user declines, the system request is never made.
                if (!await ShowCustomPermissionAlert(permission, false))
                {
                    string message = ConnectionResource.TEMP_LocationPermissionRequiredDialogMessage;
                    string title = ConnectionResource.PermissionRequiredDialogTitle;
                    string permissionText = string.Empty;

                    if (permission is Camera)
                        permissionText = ConnectionResource.CameraPermissionType;
                    else if (permission is Photos)
                        permissionText = ConnectionResource.PhotosPermissionType;
                    else if (permission is StorageRead || permission is StorageWrite)
                        permissionText = ConnectionResource.StoragePermissionType;
                    else if (permission is LocationAlways || permission is LocationWhenInUse)
                        permissionText = ConnectionResource.LocationPermissionType;
                    else if (permission is BlePermission)
                        permissionText = ConnectionResource.BLEPermissionType;
                    else if (permission is Microphone)
                        permissionText = ConnectionResource.MicrophonePermissionType;

                    // Uses the common Ok text as the only button, so the result is not read.
                    await alertDialogService.AlertAsync(title, message, Localization.Common.Ok);

                    // Returning early leaves the system prompt unused for a later attempt.
                    return PermissionStatus.Denied;
                }

                // Check runs again inside, so a permission granted meanwhile skips the system
                // prompt.
                status = await CheckAndRequestPermissionAsync(permission);

                if (PermissionStatus.Granted != status)
                {
                    // This second alert uses the default redirect, so confirming opens app
                    // settings.
                    await ShowCustomPermissionAlert(permission);
                    status = PermissionStatus.Denied;
                }
            }

            return status;
        }

        /// <summary>
        /// Show custom alert about permission required
        /// </summary>
        /// <param name="permission">Permission the title and message of the alert are chosen for</param>
        /// <param name="redirectToSettings">True by default; if set to True and user confirms popup, app settings are display when we can change permission</param>
        /// <returns>True if user confirms popup; otherwise is False</returns>
        [AsyncErrorHandler]
        private async Task<bool> ShowCustomPermissionAlert(Xamarin.Essentials.Permissions.BasePermission permission, bool redirectToSettings = true)
        {
            // Permission types not matched below keep empty strings, and the confirm dialog is
            // still shown.
            string title = string.Empty;
            string message = string.Empty;

            if (permission is Camera)
            {
                title = TrainingSettingsResource.CameraRequiredDialogTitle;
                message = TrainingSettingsResource.CameraRequiredDialogMessage;
            }
            else if (permission is Photos)
            {
                title = TrainingSettingsResource.PhotosRequiredDialogTitle;
                message = TrainingSettingsResource.PhotosRequiredDialogMessage;
            }
            else if (permission is StorageRead || permission is StorageWrite)
            {
                title = TrainingSettingsResource.StorageRequiredDialogTitle;
                message = TrainingSettingsResource.StorageRequiredDialogMessage;
            }
            else if (permission is LocationAlways || permission is LocationWhenInUse)
            {
                title = ConnectionResource.LocationPermissionDialogTitle;
                message = ConnectionResource.LocationPermissionDialogMessage;
            }
            else if (permission is BlePermission)
            {
                title = ConnectionResource.BluetoothPermissionDialogTitle;
                message = ConnectionResource.BluetoothPermissionDialogMessage;
            }
            else if (permission is Microphone)
            {
                title = TrainingSettingsResource.MicrophonePermissionDialogTitle;
                message = TrainingSettingsResource.MicrophonePermissionDialogMessage;
            }

            // True means the user pressed the Allow button. Deny or dismissing gives false.
            bool doCheck = await alertDialogService.ConfirmAsync(title, message, TrainingSettingsResource.AllowDialogButton, TrainingSettingsResource.DenyDialogButton);

            if (doCheck)
            {
                if (redirectToSettings)
                {
                    // Opening settings launches system UI, so it is marshalled to the main thread
                    // from whatever thread the await resumed on.
                    await Device.InvokeOnMainThreadAsync(() =>
                    {
                        AppInfo.ShowSettingsUI();
                    });
                }

                // Returns true whenever the user confirmed, whether or not settings were opened.
                // This is the only signal of consent.
                return true;
            }

            return false;
        }
    }
}
