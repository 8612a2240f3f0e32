/*
 * Drives a session feed screen by turning four async commands into calls on the shared
 * SessionStorageManager.Current and exposing loading flags for the view to bind to. Each command
 * method checks the manager's IsLoading and the local flags first, then raises its own flag for
 * the length of the await and clears it in a finally block, so a failed call still clears its
 * indicator. IsForegroundBusy is computed from those flags plus the manager's IsLoading, so each
 * setter that can change it also raises a change for it. The manager's own IsLoading changes reach
 * the view only while Subscribe is in effect, and Unsubscribe must follow it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using MvvmHelpers.Commands;
using Newtonsoft.Json.Linq;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Services;
using Task = System.Threading.Tasks.Task;

namespace TeamReporter.App.Shared.ViewModels.SessionFeedModule
{
    public class SessionFeedViewModel : BaseViewModel
    {
        private bool isNextSessionLoading;
        private bool isSessionsLoading;

        #region Properties

        private bool isRefreshing;

        public bool IsRefreshing
        {
            get => isRefreshing;
            set
            {
                // Returning early on an equal value keeps the view from receiving a change notice
                // that changes nothing.
                if (isRefreshing == value)
                {
                    return;
                }

                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        private bool isPullDownRefreshing;

        public bool IsPullDownRefreshing
        {
            get => isPullDownRefreshing;
            set
            {
                if (isPullDownRefreshing == value)
                {
                    return;
                }

                isPullDownRefreshing = value;

                // Indicator for Pull Down Refreshing
                OnPropertyChanged(nameof(IsForegroundBusy));
                OnPropertyChanged(nameof(IsPullDownRefreshing));
            }
        }

        /// <summary>
        /// Indicator for Next Session Loading
        /// </summary>
        public bool IsNextSessionLoading
        {
            get => isNextSessionLoading;
            set
            {
                if (isNextSessionLoading == value)
                {
                    return;
                }

                // IsForegroundBusy reads this flag, so a real change must also refresh it; while
                // next-page loading is true the foreground indicator is forced off.
                if (SetProperty(ref isNextSessionLoading, value))
                {
                    OnPropertyChanged(nameof(IsForegroundBusy));
                }

                OnPropertyChanged(nameof(IsNextSessionLoading));
            }
        }

        /// <summary>
        /// Indicator for Sessions Loading
        /// </summary>
        public bool IsSessionsLoading
        {
            get => isSessionsLoading;
            set
            {
                if (isSessionsLoading == value)
                {
                    return;
                }

                // IsForegroundBusy is true while this flag is set, provided no next-page load or
                // pull-down refresh is running.
                if (SetProperty(ref isSessionsLoading, value))
                {
                    OnPropertyChanged(nameof(IsForegroundBusy));
                }

                OnPropertyChanged(nameof(IsSessionsLoading));
            }
        }


        /// <summary>
        /// Indicator for Foreground Busy
        /// </summary>
        public bool IsForegroundBusy => !IsNextSessionLoading && !IsPullDownRefreshing && (SessionStorageManager.Current.IsLoading || IsSessionsLoading);



        #endregion

        #region Commands

        public AsyncCommand RefreshCommand { get; set; }

        public AsyncCommand PullDownRefreshCommand { get; set; }

        public AsyncCommand LoadSessions { get; set; }

        public AsyncCommand LoadNеxtSessions { get; set; }

        #endregion

        #region Constructors

        public SessionFeedViewModel() : base()
        {
            LoadNеxtSessions = new AsyncCommand(LoadNеxtSessionsAsync);
            LoadSessions = new AsyncCommand(LoadSessionsAsync);
            RefreshCommand = new AsyncCommand(RefresAsync);
            PullDownRefreshCommand = new AsyncCommand(PullDownRefreshAsync);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Subscribe for events
        /// </summary>
        public override void Subscribe()
        {
            // The handler is attached to the shared manager instance, so the manager keeps a
            // reference to this view model until Unsubscribe removes it.
            SessionStorageManager.Current.PropertyChanged += SessionStorageManagerPropertyChanged;
        }

        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        public override void Unsubscribe()
        {
            SessionStorageManager.Current.PropertyChanged -= SessionStorageManagerPropertyChanged;
        }


        #endregion


        #region Events

        private void SessionStorageManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only IsLoading is forwarded, because IsForegroundBusy is the only property here
                // that reads manager state; for example, when the manager starts loading with no
                // local flags set, IsForegroundBusy turns true.
                case nameof(SessionStorageManager.IsLoading):
                    OnPropertyChanged(nameof(IsForegroundBusy));
                    break;
            }
        }

        #endregion

        #region Commands methods

        /// <summary>
        /// PullDown refreshing
        /// </summary>
        [AsyncErrorHandler]
        private async Task PullDownRefreshAsync()
        {
            // Any load in progress or either refresh already running skips this call, so a second
            // gesture is dropped rather than queued. The flag is raised again so the RefreshView
            // that started the gesture stops its spinner.
            if (SessionStorageManager.Current.IsLoading || IsRefreshing || IsPullDownRefreshing)
            {
                OnPropertyChanged(nameof(IsPullDownRefreshing));
                return;
            }

            try
            {
                // Setting the flag inside the try lets the finally block reset it even if the
                // refresh throws; while it is true, IsForegroundBusy is false, so only the
                // pull-down indicator shows.
                IsPullDownRefreshing = true;

                await SessionStorageManager.Current.RefreshSessionList();
            }
            finally
            {
                IsPullDownRefreshing = false;
            }
        }

        /// <summary>
        /// Refreshing
        /// </summary>
        [AsyncErrorHandler]
        private async Task RefresAsync()
        {
            // This uses the same guard as the pull-down refresh, but the skipped call returns
            // without raising any notification.
            if (SessionStorageManager.Current.IsLoading || IsRefreshing || IsPullDownRefreshing)
            {
                return;
            }

            try
            {
                IsRefreshing = true;

                await SessionStorageManager.Current.RefreshSessionList();
            }
            finally
            {
                IsRefreshing = false;
            }
        }


        /// <summary>
        /// Loading Sessions
        /// </summary>
        [AsyncErrorHandler]
        private async Task LoadSessionsAsync()
        {
            // The load is skipped only when the manager is busy and sessions are already on
            // screen; with an empty list it goes on even during a manager load, so the first
            // screen is not left blank.
            if (SessionStorageManager.Current.IsLoading && SessionStorageManager.Current.SavedSessionsForDisaplaying.Any())
            {
                return;
            }

            // A true result means saved sessions were restored, so no fresh load runs and
            // IsSessionsLoading stays false.
            if (await SessionStorageManager.Current.RestoreSavedSessions())
            {
                return;
            }


            try
            {
                IsSessionsLoading = true;

                // This requests five sessions with the second argument true; the next-page method
                // requests five with false.
                await SessionStorageManager.Current.LoadNextSessions(5, true);
            }
            finally
            {
                IsSessionsLoading = false;
            }
        }

        /// <summary>
        /// Loading Next Sessions
        /// </summary>
        [AsyncErrorHandler]
        private async Task LoadNеxtSessionsAsync()
        {
            // Paging waits behind any refresh or manager load, so a scroll to the end during a
            // refresh does nothing.
            if (SessionStorageManager.Current.IsLoading || IsRefreshing || IsPullDownRefreshing)
            {
                return;
            }

            try
            {
                // While this is true, IsForegroundBusy is false, so paging shows its own indicator
                // instead of the foreground one.
                IsNextSessionLoading = true;

                await SessionStorageManager.Current.LoadNextSessions(5, false);
            }
            finally
            {
                IsNextSessionLoading = false;
            }
        }

        #endregion
    }
}
