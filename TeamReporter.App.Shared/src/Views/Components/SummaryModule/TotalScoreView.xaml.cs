/*
 * Lets the user delete a session from a summary view after confirming in a dialog, then resets
 * navigation so a session landing page becomes the root. A tap starts DeleteSession in the
 * background unless a removal is already running. While the view is shown, a
 * "NotInternetConnection" message cancels the pending confirmation dialog. IsRemoving marks the
 * removal phase and is reset in the finally block whatever the outcome.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Services.MessagingService;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalScoreView : BaseContentView
    {
        private readonly IAlertDialogService alertDialogService;
        /// <summary>
        /// A new source is created on each delete attempt, so the connectivity message cancels only
        /// the latest dialog.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private bool _isRemoving;

        public TotalScoreView()
        {
            InitializeComponent();
            // Resolved once from the application container when the view is built.
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
        }

        public static readonly BindableProperty IsDetailsPageProperty = BindableProperty.Create(nameof(IsDetailsPage), typeof(bool), typeof(TotalScoreView), default(bool));
        public bool IsRemoving
        {
            get => _isRemoving;
            set
            {
                // Skips the change notification when the value is unchanged.
                if (_isRemoving == value)
                    return;

                _isRemoving = value;
                OnPropertyChanged(nameof(IsRemoving));
            }
        }

        public bool IsDetailsPage
        {
            get => (bool)GetValue(IsDetailsPageProperty);
            set
            {
                if (IsDetailsPage == value)
                    return;

                SetValue(IsDetailsPageProperty, value);
                OnPropertyChanged(nameof(IsDetailsPage));
            }
        }

        public static readonly BindableProperty SessionIdProperty = BindableProperty.Create(nameof(SessionId), typeof(string), typeof(TotalScoreView), default(string));
        public string SessionId
        {
            get => (string)GetValue(SessionIdProperty);
            set
            {
                // Ordinal comparison, so IDs differing only in case or culture still count as a
                // change.
                if (string.Equals(SessionId, value, StringComparison.Ordinal))
                    return;

                SetValue(SessionIdProperty, value);
                OnPropertyChanged(nameof(SessionId));
            }
        }

        protected override void OnViewAppeared()
        {
            // Subscribed only while the view is visible and removed by message name when it
            // disappears.
            MessagingService.Instance.Subscribe("NotInternetConnection", OnNotInternetConnection);
        }

        protected override void OnViewDisappeared()
        {
            MessagingService.Instance.Unsubscribe("NotInternetConnection");
        }

        private void OnNotInternetConnection(IMessagingService obj)
        {
            // Null-conditional because no delete may have been attempted yet. A cancelled dialog
            // that throws TaskCanceledException ends DeleteSession with no alert.
            cancellationTokenSource?.Cancel();
        }

        private async void DeleteSession_Tapped(object sender, EventArgs e)
        {
            if (IsRemoving)
                return;

            // Started without awaiting; the returned task is passed to the Forget extension.
            DeleteSession().Forget();
        }

        private async Task DeleteSession()
        {
            AnalyticProvider.TrackEvent(nameof(TotalScoreView), Zalrevel.Events.Models.Enums.InteractionType.Open, "Delete Button");

            try
            {
                cancellationTokenSource = new CancellationTokenSource();
                bool keepIt = await alertDialogService.RemoveAlertAsync(SummaryResource.DeleteSessionTittle, SummaryResource.DeleteSessionMessage, cancellationTokenSource.Token);

                // A false answer means the user chose to keep the session, so nothing is removed.
                if (!keepIt) 
                {
                    AnalyticProvider.TrackEvent(nameof(TotalScoreView), Zalrevel.Events.Models.Enums.InteractionType.Open, "Modal Warning - KeepIt Button");
                    return;
                }

                IsRemoving = true;
                AnalyticProvider.TrackEvent(nameof(TotalScoreView), Zalrevel.Events.Models.Enums.InteractionType.Open, "Modal Warning - Delete Button");

                bool removeSession = await SessionStorageManager.Current.RemoveSession(SessionId);

                // A failed removal is turned into an exception so it reaches the generic error
                // alert below.
                if (!removeSession)
                    throw new Exception();

                var navigationPage = Application.Current.MainPage.Navigation;
                // Inserting the landing page beneath the current root and then popping to root
                // leaves it as the only page on the stack.
                navigationPage.InsertPageBefore(new TeamReporter.App.Shared.Views.Pages.SessionFeedModule.SessionLandingPage(), navigationPage.NavigationStack[0]);
                await navigationPage.PopToRootAsync();
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                _ = ex;
                await alertDialogService.AlertAsync("Error", "Something went wrong. Please try again later", "Cancel");
            }
            finally
            {
                // Runs on success, cancellation and error alike, so later taps are not blocked.
                IsRemoving = false;
            }
        }
    }
}
