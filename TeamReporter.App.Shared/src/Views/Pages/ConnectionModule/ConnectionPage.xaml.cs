/*
 * Runs the screen that connects to a manikin through the shared ManikinManager.Current object and
 * reacts to its connection state. The constructor resets the manager's retry count and state, then
 * starts a spinner loop that runs while the state is Connecting or None. OnAppearing subscribes to
 * the manager's PropertyChanged and, if not connected, schedules one connection attempt three
 * seconds later; OnDisappearing undoes the subscription, pauses activity and stops scanning. The
 * state handler shows the back button only in idle or failed states. Button handlers retry, start
 * a firmware update, or pass control on through OnManikinConnectedAsync.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.ProfileModule;
using TeamReporter.App.Shared.Models.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;

namespace TeamReporter.App.Shared.Views.Pages.ConnectionModule
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ConnectionPage : BaseContentPage
    {
        private readonly IAlertDialogService alertDialogService;
        private AfterNavigationType navigationOnConnected;
        /// <summary>
        /// Shared by the timer callback and the spinner loop. It is true while the page is hidden,
        /// and it is set back to false on appearing and on retry.
        /// </summary>
        private bool connectionActivityIsPaused;

        public ConnectionPage ()
        {
            InitializeComponent();

            alertDialogService = App.Container.Resolve<IAlertDialogService>();
            // Clears the manager's state so each new page starts fresh. Setting None also
            // satisfies the spinner loop's condition before it starts.
            ManikinManager.Current.UnsuccessfulReconnectionCount = 0;
            ManikinManager.Current.ConnectionState = ManikinConnectionState.None;

            // Centres the indicator on the image. For example, an image 200 wide and an indicator
            // 40 wide give x = 100 - 20 = 80; y is worked out the same way from the heights.
            RelativeLayout.SetXConstraint(ActivityIndicator, Constraint.RelativeToView(ManikinImage, (parent, view) => { return view.Width / 2 - StyleHelper.GetActualRelativeWidth(parent, ActivityIndicator) / 2; }));
            RelativeLayout.SetYConstraint(ActivityIndicator, Constraint.RelativeToView(ManikinImage, (parent, view) => { return view.Height / 2 - StyleHelper.GetActualRelativeHeight(parent, ActivityIndicator) / 2; }));

            // Not awaited. Only the constructor starts this loop, so once the state leaves
            // Connecting and None, nothing in this page spins it again.
            RotateActivityIndicator().Forget();
        }

        public ConnectionPage(bool isUpdateFlow) : this()
        {
            // Chaining to this() means the state reset above happens before the update is started.
            // The update is not awaited.
            if (isUpdateFlow)
            {
                ManikinManager.Current.UpdateFirmware().Forget();
            }
        }

        public ConnectionPage(AfterNavigationType type) : this()
        {
            NavigationOnConnected = type;
        }

        public AfterNavigationType NavigationOnConnected
        {
            get => navigationOnConnected;
            set
            {
                // Skips PropertyChanged when the value is unchanged.
                if (navigationOnConnected == value)
                    return;
                navigationOnConnected = value;
                OnPropertyChanged();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Paired with the unsubscribe in OnDisappearing so a hidden page does not react to
            // state changes.
            ManikinManager.Current.PropertyChanged += ConnectionStatePropertyChanged;
            DeviceDisplay.KeepScreenOn = true;
            connectionActivityIsPaused = false;
            // If we are changing pages, we don´t want to search for more bluetooth devices close to us.
            if (!ManikinManager.Current.IsConnected)
            {
                TryToConnect();
            }
        }

        protected override void OnDisappearing()
        {

            ManikinManager.Current.PropertyChanged -= ConnectionStatePropertyChanged;

            DeviceDisplay.KeepScreenOn = false;
            connectionActivityIsPaused = true;

            // Scanning is stopped without waiting for it to finish.
            ManikinManager.Current.StopScanningForDevices().ConfigureAwait(false); 
            // Any state other than Connected goes back to None, so the next appearance starts from
            // idle.
            if (ManikinManager.Current.ConnectionState != ManikinConnectionState.Connected)
            {
                ManikinManager.Current.ConnectionState = ManikinConnectionState.None;
            }

            // On iOS, if the main navigation page is now showing the session landing page, its
            // feed is refreshed.
            if (Device.RuntimePlatform == Device.iOS && (Application.Current?.MainPage as NavigationPage)?.CurrentPage is SessionLandingPage sessionLandingPage)
            {
                sessionLandingPage.RefreshSessionFeed();
            }
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes every hardware back press. The modal closes only when the
            // back button is visible, which is in None or error states.
            if (BackButton.IsVisible)
            {
                NavigationHelper.CloseModal().ConfigureAwait(false);
            }
            return true;
        }

        private void TryToConnect()
        {
            // The callback returns false, so it fires once after 3 seconds. The pause check drops
            // the attempt if the page disappeared during the wait. The task from
            // CheckBluetoothConnection is discarded.
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                if (!connectionActivityIsPaused)
                {
                    CheckBluetoothConnection();
                }

                return false; // runs once
            });
        }

        private async Task RotateActivityIndicator()
        {
            while ((ManikinManager.Current.ConnectionState == ManikinConnectionState.Connecting || ManikinManager.Current.ConnectionState == ManikinConnectionState.None) && !connectionActivityIsPaused)
            {
                await ActivityIndicator.RotateTo(360, 2000);
                // Resetting to 0 lets the next RotateTo(360) make a full turn; rotating from 360
                // to 360 would not move.
                ActivityIndicator.Rotation = 0;
            }
        }

        private async void BackButton_Tapped(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(ConnectionPage), Zalrevel.Events.Models.Enums.InteractionType.Click,"BackNavigation Button");
            await NavigationHelper.CloseModal().ConfigureAwait(false);
        }

        private void ContinueButton_Clicked(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(ConnectionPage), Zalrevel.Events.Models.Enums.InteractionType.Click, "Continue Button");
            CloseModalAndNavigate().Forget();
        }

        private void TryToConnectAgainButton_Clicked(object sender, EventArgs e)
        {
            // Resets to None, stops scanning and unpauses before scheduling, in the same order the
            // page uses on appearing.
            ManikinManager.Current.ConnectionState = ManikinConnectionState.None;
            ManikinManager.Current.StopScanningForDevices().ConfigureAwait(false);
            connectionActivityIsPaused = false;
            TryToConnect();
        }

        private async Task CheckBluetoothConnection()
        {
            // Connects with false, then, if the manikin reports outdated firmware, disconnects
            // before running the update.
            await ManikinManager.Current.Connect(false);
            if (ManikinManager.Current.ConnectionState == ManikinConnectionState.ConnectedButOutdated)
            {
                await ManikinManager.Current.DisconnectManikin();
                await ManikinManager.Current.UpdateFirmware();
            }
        }

        private async void ManikinUpdate_Tapped(object sender, EventArgs e)
        {
            // The update runs only when the manager reports one is possible.
            var isUpdateAvailable = await ManikinManager.Current.CheckForManikinUpdateAbility();
            if (isUpdateAvailable)
            {
                await ManikinManager.Current.UpdateFirmware();
            }
        }

        private void TryFirmwareUdateAgainButton_Tapped(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(ConnectionPage), Zalrevel.Events.Models.Enums.InteractionType.Click, "TryFirmwareAgain Button");
            ManikinManager.Current.UpdateFirmware().ConfigureAwait(false);
        }

        private async void SkipUpdate_Clicked(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(ConnectionPage), Zalrevel.Events.Models.Enums.InteractionType.Click, "SkipUpdate Button");
            await CloseModalAndNavigate();
        }

        private async Task CloseModalAndNavigate()
        {
            // Passes this page and empty args to OnManikinConnectedAsync, which both Continue and
            // Skip Update rely on.
            await OnManikinConnectedAsync(this, EventArgs.Empty);
        }

        private void ConnectionStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ManikinManager.Current.ConnectionState))
            {
                // These four states show the back button; every other state hides it. The UI
                // change is posted to the main thread.
                if(ManikinManager.Current.ConnectionState == ManikinConnectionState.None || ManikinManager.Current.ConnectionState == ManikinConnectionState.ConnectionError || ManikinManager.Current.ConnectionState == ManikinConnectionState.UnresolvedConnectionError || ManikinManager.Current.ConnectionState == ManikinConnectionState.ManikinNotFound)
                {
                    Device.BeginInvokeOnMainThread(() => { BackButton.IsVisible = true; });
                    return;
                }
                Device.BeginInvokeOnMainThread(() => { BackButton.IsVisible = false; });
            }
            
        }

        private async void NeedHelp_Tapped(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(ConnectionPage), Zalrevel.Events.Models.Enums.InteractionType.Click, "Need Help Button");
            await NavigationHelper.RedirectToPage(new HelpPage()).ConfigureAwait(false);
        }
    }
}
