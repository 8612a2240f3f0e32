/*
 * Sets up the Xamarin.Forms application. The constructor does one-time platform and library setup,
 * picks the first page from stored preferences and login state, deletes leftover files from local
 * storage, and subscribes to connectivity changes. On iOS, the sleep and resume overrides pause or
 * resume a camera recording session and refresh the session feed. On resume, a connection page is
 * also reopened when a stored flag asks for it. When connectivity changes, the code may retry
 * automatic login and, once offline, sends a no-internet message and can reset navigation to the
 * session landing page. The static Container must be set before construction, because the
 * constructor resolves services from it.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Caliburn.Micro.Xamarin.Forms;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using Sharpnado.Shades;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SetupCameraModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using TeamReporter.App.Shared.Views.Pages.WelcomeModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MessagingComponent = TeamReporter.App.Shared.Services.MessagingService.MessagingService;
using Constants = TeamReporter.App.Shared.Constants;
using LibVLCSharp.Shared;
using TeamReporter.App.Shared.Models;

namespace TeamReporter.App.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Resolved at the end of the constructor and used only by the connectivity handler to
        /// retry automatic login.
        /// </summary>
        private IAuthenticationService authenticationService;

        public App()
        {
            InitializeComponent();

            // Records the running version so that VersionTracking.IsFirstLaunchForCurrentVersion,
            // read in GetStartingPage, returns a meaningful value; it has to run before MainPage
            // is built below.
            VersionTracking.Track();
            
            // The experimental flags are set before any page is constructed in this constructor.
            Device.SetFlags(new[] {
                "IndicatorView_Experimental",
                "CarouselView_Experimental",
                "Markup_Experimental",
                "Brush_Experimental",
                "Shapes_Experimental"
            });

            // Configuring analytics
            AnalyticProvider.Configure();

            Initializer.Initialize();
            // Loads the native LibVLC library for LibVLCSharp before any page is created.
            Core.Initialize();
            // Lets Caliburn.Micro find a view model for a view by mapping the Views namespace to
            // the ViewModels namespace.
            ViewModelLocator.AddNamespaceMapping(@"TeamReporter.App.Shared.Views", @"TeamReporter.App.Shared.ViewModels", @"View");

            CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Portrait);

            AutoMapperHelper.Init();

            AnalyticProvider.TrackApplicationOpenEvent();
            MediaManager.CrossMediaManager.Current.Notification.ShowNavigationControls = false;
            MediaManager.CrossMediaManager.Current.Notification.ShowNavigationControls = false;
            MediaManager.CrossMediaManager.Current.Notification.Enabled = false;

            // Wrapping the starting page in a NavigationPage gives the rest of this class a
            // navigation stack to push modals onto, insert into and pop.
            MainPage = new NavigationPage(this.GetStartingPage());
            // Runs after GetStartingPage, which can call RestoreLatestSessionData before the
            // cleanup reads file names from SessionRecordingManager.Current.
            CleanUnusedResources();

            // Resolved before the connectivity handler is attached on the next line, so the
            // handler never sees this field unset.
            authenticationService = Container.Resolve<IAuthenticationService>();

            Connectivity.ConnectivityChanged += OnInternetConnectionChanged;
        }

        public static IContainer Container { get; set; }

        public static void RegisterPages(ContainerBuilder builder)
        {
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            AppCenter.Start("ios=YOUR_IOS_APP_SECRET;android=YOUR_ANDROID_APP_SECRET", typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            // Only acts on iOS; see HandlePausedSession.
            this.HandlePausedSession();
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            if (Application.Current.Properties.ContainsKey(Constants.ApplicationPreferences.ShouldReopenConnectionPage) && (bool)Application.Current.Properties[Constants.ApplicationPreferences.ShouldReopenConnectionPage])
            {
                // The flag is cleared before the push, so each time it is set the connection page
                // opens only once. The push is not awaited.
                Application.Current.Properties[Constants.ApplicationPreferences.ShouldReopenConnectionPage] = false;
                Application.Current.MainPage.Navigation.PushModalAsync(new ConnectionPage()).Forget();
            }

            // This is currently a workaround for the iOS because the navigation is currently bugged within the render modal pages are opened to and closed programatically
            if (Device.RuntimePlatform == Device.iOS)
            {
                var currentPage = (Application.Current?.MainPage as NavigationPage)?.CurrentPage;

                // A paused camera session is resumed here as the counterpart of
                // HandlePausedSession, which paused it on sleep.
                if (currentPage is SessionLandingPage)
                {
                    (currentPage as SessionLandingPage).RefreshSessionFeed();
                }
                else if (currentPage is SetupCameraPage && SessionRecordingManager.Current.SessionState == SessionState.Paused)
                {
                    (currentPage as SetupCameraPage).ResumeSession();
                }
            }
        }

        /// <summary>
        /// First retries automatic login when a re-login is pending, then returns unless the user
        /// is signed in. Otherwise it updates the landing page, sends the no-internet message when
        /// offline and, if needed, resets the stack to the landing page.
        /// </summary>
        private async void OnInternetConnectionChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Retries login only when a re-login is pending and nobody is signed in. Failures are
            // ignored, so the checks below still run with whatever state results.
            if (Preferences.Get(Constants.ApplicationPreferences.NeedReloginOnInternetAvailable, false) && UserManager.Current.IsAuthenticated is false)
            {
                try
                {
                    await authenticationService.TryToAutoLogin();
                }
                catch { }
            }

            // A user signed in just above passes this check too.
            if (!UserManager.Current.IsAuthenticated)
            {
                return;
            }

            var navigation = Application.Current.MainPage.Navigation;
            var currentPage = navigation?.NavigationStack?.LastOrDefault();

            if (currentPage is SessionLandingPage sessionLandingPage)
            {
                // Runs on every change, including reconnection, so the landing page can update its
                // offline indicator either way.
                sessionLandingPage.SetNoInternetConnectionVisibility();
            }

            if (Connectivity.NetworkAccess == NetworkAccess.Unknown || 
                Connectivity.NetworkAccess == NetworkAccess.None)
            {
                MessagingComponent.Instance.SendMessage("NotInternetConnection");
            }

            if (Connectivity.NetworkAccess == NetworkAccess.None || 
                Connectivity.NetworkAccess == NetworkAccess.Unknown)
            {
                // Offline on any other page, the landing page is put beneath the current root and
                // the stack is popped to it. For example, a stack [A, B] becomes [Landing, A, B]
                // and then [Landing].
                if (currentPage is SessionLandingPage == false 
                    && currentPage is SetupCameraPage == false 
                    && currentPage is DebriefPage == false)
                {
                    navigation.InsertPageBefore(new SessionLandingPage(), navigation.NavigationStack[0]);
                    await navigation.PopToRootAsync(true);
                }
            }
        }

        private Page GetStartingPage()
        {
            // First launch always shows the welcome page.
            if (Preferences.Get(Constants.ApplicationPreferences.IsFirstLaunch, true))
            {
                return new WelcomePage();
            }

            if (VersionTracking.IsFirstLaunchForCurrentVersion)
            {
                // A new app version sets IsFirstLaunch back to true, so the check above also shows
                // the welcome page on later launches until that preference is set to false.
                Preferences.Set(Constants.ApplicationPreferences.IsFirstLaunch, true);
                return new WelcomePage();
            }

            // Offline with a pending re-login opens the landing page without checking
            // IsAuthenticated.
            if (Preferences.Get(Constants.ApplicationPreferences.NeedReloginOnInternetAvailable, false))
            {
                if (Connectivity.NetworkAccess == NetworkAccess.None ||
                    Connectivity.NetworkAccess == NetworkAccess.Unknown)
                {
                    return new SessionLandingPage();
                }
            }

            if (UserManager.Current.IsAuthenticated)
            {
                if (Preferences.Get(Constants.ApplicationPreferences.HasPendingSession, false))
                {
                    // Restored session data opens the debrief page. If restore fails, the flag is
                    // cleared so later launches stop trying to restore it.
                    if (SessionRecordingManager.RestoreLatestSessionData())
                    {
                        return new DebriefPage();
                    }
                    else
                    {
                        Preferences.Set(Constants.ApplicationPreferences.HasPendingSession, false);
                    }
                }
                
                return new SessionLandingPage();
            }
            
            return new LoginPage();
        }

        /// <summary>
        /// Deletes every file in the local files folder except the current session's video and
        /// highlight video, the local sessions file and the user settings file. The session data
        /// file is also kept while a pending session exists and any .mp4 or .mov file is in the
        /// folder. Any exception ends the loop silently, leaving the remaining files in place.
        /// </summary>
        private void CleanUnusedResources()
        {
            try
            {
                var folder = Container.Resolve<IDeviceStorageService>()?.GetLocalFilesFolderPath();

                if (string.IsNullOrEmpty(folder) || Directory.Exists(folder) is false)
                {
                    return;
                }

                var files = new DirectoryInfo(folder).GetFiles();

                if (files != null && files.Any())
                {
                    foreach (var file in files)
                    {
                        // Matching is on the bare file name, so these paths only protect a file
                        // when they hold just its name.
                        if (string.IsNullOrEmpty(SessionRecordingManager.Current?.CurrentSessionData?.VideoFilePath) == false
                            && file.Name == SessionRecordingManager.Current.CurrentSessionData.VideoFilePath)
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(SessionRecordingManager.Current?.CurrentSessionData?.HighlightVideoFilePath) == false
                            && file.Name == SessionRecordingManager.Current.CurrentSessionData.HighlightVideoFilePath)
                        {
                            continue;
                        }

                        if (Preferences.Get(Constants.ApplicationPreferences.HasPendingSession, false) 
                            && file.Name == SessionRecordingManager.SessionDataFileName)
                        {
                            // Checks the array read before the loop, so a video deleted earlier in
                            // this loop still counts here.
                            if (files.Any(f => f.Extension == ".mp4" || f.Extension == ".mov"))
                            {
                                continue;
                            }
                        }

                        if (file.Name == SessionStorageManager.LocalSessionsFileName)
                        {
                            continue;
                        }

                        if (file.Name == UserSettingsStorageManager.UserSettingsFileName)
                        {
                            continue;
                        }

                        file.Delete();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void HandlePausedSession()
        {
            // Only on iOS, a started camera session is paused when the app sleeps. OnResume
            // resumes it later.
            if (Device.RuntimePlatform is Device.iOS)
            {
                // This is handled by the overridden OnPause method of the MainActivity within the Android native application
                var currentPage = (Application.Current?.MainPage as NavigationPage)?.CurrentPage;

                if (currentPage is SetupCameraPage && SessionRecordingManager.Current.SessionState == SessionState.Started)
                {
                    (currentPage as SetupCameraPage).PauseSession();
                }
            }
        }
    }
}
