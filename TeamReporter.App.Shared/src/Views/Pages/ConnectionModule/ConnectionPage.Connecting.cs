/*
 * Part of the connection page that runs the connecting flow: an endlessly spinning activity
 * indicator, a Bluetooth adapter check that either starts a connection to the nearest manikin or
 * sends the user to settings, and the navigation step after a manikin connects. The step after
 * connecting is chosen by NavigationOnConnected. Before leaving for a settings screen, the code
 * stores ShouldReopenConnectionPage in the application properties. Every adapter path except the
 * powered-on one closes the modal.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Autofac;
using Plugin.BluetoothLE;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.ConnectionModule;
using TeamReporter.App.Shared.Localization.TrainingSettingsModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SetupCameraModule;

namespace TeamReporter.App.Shared.Views.Pages.ConnectionModule
{
    public partial class ConnectionPage
    {
        [Async]
        private async Task AnimationAsync()
        {
            // On this one device model the animation is skipped and the indicator stays still.
            if (DeviceInfo.Model == "SM-G973F")
                return;

            // The loop never ends. Each pass turns the indicator to 360 degrees over 3000 ms, then
            // snaps it back to 0 with no duration. Without the reset, the next RotateTo(360) would
            // start at 360 and nothing would move.
            while (true)
            {
                await ActivityIndicator.RotateTo(360, length: 3000, easing: Easing.Linear);
                await ActivityIndicator.RotateTo(0, 0);
            }
        }
        
        [Async]
        private async Task InitializeConnectionAsync()
        {
            var deviceSettingNavigator = App.Container.Resolve<IDeviceSettingNavigator>();

            //it is important to open settings only in case of disabled bluetooth + request from the user
            if (Device.RuntimePlatform == Device.iOS && CrossBleAdapter.Current.Status == AdapterStatus.Unauthorized)
            {
                // A true result means the user picked the settings button.
                var result = await DisplayAlert(ConnectionResource.BluetoothRequiredDialogTitle, string.Empty,
                    ConnectionResource.BluetoothRequiredDialogSettingsButtonText,
                    ConnectionResource.BluetoothRequiredDialogSettingsDiscardText);

                if (result)
                {
                    deviceSettingNavigator.NavigateToApplicationSettings();
                    Application.Current.Properties[ApplicationPreferences.ShouldReopenConnectionPage] = true;
                }

                await NavigationHelper.CloseModal();
                return;
            }

            // The status is waited on once, for one second, and then read again. If the adapter is
            // still resetting, it reaches the final else branch and the user sees the Bluetooth
            // dialog.
            if (CrossBleAdapter.Current.Status == AdapterStatus.Resetting)
            {
                await Task.Delay(TimeSpan.FromSeconds(1));
            }

            // The connection is started without being awaited, so this method returns and the
            // modal stays open.
            if (CrossBleAdapter.Current.Status == AdapterStatus.PoweredOn)
                ManikinManager.Current.ConnectToNearstDevice().Forget();
            else if (Device.RuntimePlatform == Device.iOS && CrossBleAdapter.Current.Status == AdapterStatus.Unknown)
            {
                // On iOS, an unknown status closes the modal without showing a dialog.
                await NavigationHelper.CloseModal();
            }
            else
            {
                // Any other status reaches this dialog, such as unauthorized on a non-iOS
                // platform. Unlike the iOS branch above, the flag is set and the modal is closed
                // before the Bluetooth settings are opened.
                var result = await DisplayAlert(ConnectionResource.BluetoothRequiredDialogTitle, string.Empty,
                    ConnectionResource.BluetoothRequiredDialogSettingsButtonText,
                    ConnectionResource.BluetoothRequiredDialogSettingsDiscardText);
                if (result)
                {
                    Application.Current.Properties[ApplicationPreferences.ShouldReopenConnectionPage] = true;
                    await NavigationHelper.CloseModal();
                    deviceSettingNavigator.NavigateToBluetoothSettings();
                }
                else
                {
                    await NavigationHelper.CloseModal();
                }
            }
        }
        
        [Async]
        private async Task OnManikinConnectedAsync(object sender, EventArgs e)
        {
            switch (NavigationOnConnected)
            {
                case AfterNavigationType.None:
                    await NavigationHelper.CloseModal().ConfigureAwait(false);
                    break;
                case AfterNavigationType.SetupCameraPage:
                    // With a critical battery, the user must confirm. If they decline, no redirect
                    // happens, but the modal is still closed below.
                    if (ManikinManager.Current.BatteryState == Models.ConnectionModule.ManikinBatteryState.Critical)
                    {
                        var shouldContinue = await alertDialogService.ConfirmAsync(
                            TrainingSettingsResource.LowManikinBatteryTittle,
                            TrainingSettingsResource.AreYouSureWantToContinueMessage,
                            TrainingSettingsResource.TrainButtonText,
                            TrainingSettingsResource.WaitButtonText);
                    
                        if (shouldContinue)
                            await NavigationHelper.RedirectToPage(new SetupCameraPage()).ConfigureAwait(false);
                    }
                    else
                    {
                        await NavigationHelper.RedirectToPage(new SetupCameraPage()).ConfigureAwait(false);
                    }

                    await NavigationHelper.CloseModal().ConfigureAwait(false);
                    break;
                case AfterNavigationType.TrainPage:
                    // Switches to tab index 1 only when the main page is a NavigationPage whose
                    // current page is a SessionLandingPage. Otherwise it only closes the modal.
                    var sessionLandingPage = (Application.Current.MainPage as NavigationPage)?.CurrentPage as SessionLandingPage;
                    
                    sessionLandingPage?.ChangeSelectedTab(1);
                    await NavigationHelper.CloseModal().ConfigureAwait(false);
                    break;
            }
        }
        
        /// <summary>
        /// Selects what OnManikinConnectedAsync does once a manikin connects. None just closes the
        /// modal.
        /// </summary>
        public enum AfterNavigationType
        {
            None,
            TrainPage,
            SetupCameraPage
        }
    }
}
