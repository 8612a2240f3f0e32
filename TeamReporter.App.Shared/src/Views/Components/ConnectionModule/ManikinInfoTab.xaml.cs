/*
 * Code-behind for a tab that lets the user disconnect the manikin after confirming, check for a
 * manikin update, and open a debug info page. Device work goes through ManikinManager.Current and
 * modal navigation through NavigationHelper.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Localization.ConnectionModule;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.Development;

namespace TeamReporter.App.Shared.Views.Components.ConnectionModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManikinInfoTab : BaseContentView
    {
        public ManikinInfoTab()
        {
            InitializeComponent();
        }

        async void DisconnectButton_Clicked(object sender, EventArgs e)
        {
            // Disabled while the dialog and disconnect are pending so repeated taps cannot open a
            // second dialog; it is re-enabled below whichever choice is made.
            DisconnectButton.IsEnabled = false;

            var disconnect = await Application.Current.MainPage.DisplayAlert(
                ConnectionResource.DisconnectDialogTitle,
                ConnectionResource.DisconnectDialogDescription,
                ConnectionResource.DisconnectDialogDisconnectButtonText,
                ConnectionResource.DisconnectDialogDeclineButtonText);

            if (disconnect)
            {
                // Awaited before closing the modal, so the modal closes only after the disconnect
                // call completes.
                await ManikinManager.Current.DisconnectDevice();
                await NavigationHelper.CloseModal();
            }

            DisconnectButton.IsEnabled = true;
        }

        async void ManikinUpdate_Tapped(object sender, EventArgs e)
        {
            var isManikinUpdateAvailable = await ManikinManager.Current.CheckForManikinUpdateAbility();

            // When no update is available, the tap does nothing.
            if (isManikinUpdateAvailable)
                await NavigationHelper.OpenModal(new ConnectionPage(true)).ConfigureAwait(false);
        }

        void DebugButton_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the modal finishes opening.
            NavigationHelper.OpenModal(new ContentPage { Content = new ManikinDebugInfo() });
        }
    }
}
