/*
 * Shows a feed of loaded sessions and handles taps on its items. LoadSessions starts the view
 * model's load command without awaiting it. A play tap restores the session's recorded data from
 * its JSON, logs an analytics event and opens the summary video as a modal. A row tap greys out
 * and disables the row, restores the data, navigates to the debrief page, and then re-enables the
 * row.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionFeedView : BaseContentView<SessionFeedViewModel>
    {
        public SessionFeedView()
        {
            InitializeComponent();
        }

        public void LoadSessions()
        {
            ViewModel.LoadSessions.ExecuteAsync().Forget();
        }

        private async void PlayVideon_Tapped(object sender, EventArgs e)
        {
            LoadedSessionModel selectedSession = (sender as View)?.BindingContext as LoadedSessionModel;

            // Sessions still being processed are ignored, so playback only opens for finished
            // ones.
            if (selectedSession is null || selectedSession.IsProccessing)
            {
                return;
            }

            SessionRecordingManager.RestoreSessionDataFromJson(selectedSession.SessionDataJson);

            AnalyticProvider.TrackEvent("SessionFeedView", InteractionType.Press, "Play Button", EventType.UserInteraction, null);

            await NavigationHelper.OpenModal(new SummaryVideoNewPage(selectedSession, false));
        }

        private async void ViewSession_Tapped(object sender, EventArgs e)
        {           
            View container = sender as View;
            // Disabling the row on the main thread blocks repeat taps from opening a second
            // debrief page while navigation is pending.
            Device.BeginInvokeOnMainThread(() =>
            {
                container.IsEnabled = false;
                container.BackgroundColor = Color.LightGray;
            });

            LoadedSessionModel selectedSession = (container)?.BindingContext as LoadedSessionModel;

            // A row whose binding context is not a session skips navigation but is still
            // re-enabled below.
            if (selectedSession != null)
            {
                SessionRecordingManager sessionData = SessionRecordingManager.RestoreSessionDataFromJson(selectedSession.SessionDataJson);

                await NavigationHelper.RedirectToPage(new DebriefPage(selectedSession, sessionData));
            }

            // This runs after the navigation await returns, so the row stays disabled for that
            // whole time.
            Device.BeginInvokeOnMainThread(() =>
            {
                container.BackgroundColor = Color.White;
                container.IsEnabled = true;
            });
        }
    }
}
