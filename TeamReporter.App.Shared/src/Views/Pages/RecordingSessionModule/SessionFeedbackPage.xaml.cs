/*
 * Ties a manikin session to this page: building it starts the session, and appearing keeps the
 * screen on in landscape. Disappearing stops the session, lets the screen sleep and locks
 * portrait. Since back presses are swallowed, the tap handler is the page's own way out.
 */
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.RecordingSessionModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionFeedbackPage : BaseContentPage
    {
        public SessionFeedbackPage()
        {
            this.InitializeComponent();
            // The start task is not awaited, so construction finishes while the session may still
            // be starting.
            Services.ManikinManager.Current.StartSession().ConfigureAwait(false);
        }

        protected override bool OnBackButtonPressed()
        {
            //To stop android backButton
            return true;
        }

        protected override void OnAppearing()
        {
            DeviceDisplay.KeepScreenOn = true;

            CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Landscape);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // The stop is not awaited either; screen and orientation are reset right away.
            Services.ManikinManager.Current.StopSession().ConfigureAwait(false);
            base.OnDisappearing();

            DeviceDisplay.KeepScreenOn = false;
            CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Portrait);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Popping the page runs OnDisappearing, which ends the session.
            Navigation.PopAsync().ConfigureAwait(false);
        }
    }
}
