/*
 * Runs the shared App inside the test process on the headless platform, with the head's container,
 * so a test can seed Preferences and SecureStorage, switch connectivity and push pages directly.
 * Start sets the per-test environment first: a fresh data folder, the backend URLs and the offline
 * flag. It then initialises the platform, builds the container, seeds storage and constructs App,
 * and returns the StringWriter the platform writes the screen to. Both tests go through the static
 * UserManager.Current, so its sign-in flag is reset before and after use.
 */
using System;
using System.Diagnostics;
using System.IO;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Headless;
using Xunit;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.Tests.Account
{
    // The app as the head starts it (the head's container, the headless platform, App), in this process: the text
    // screen has no command that changes the connectivity, and the sign-up page is reached by no button.
    [Collection("Xamarin.Forms")]
    public class ReturningUserTests
    {
        [Fact]
        public void AUserSignedInBeforeIsSignedInAgainFromTheStoredCredentialsWhenTheInternetComesBack()
        {
            using (var backend = new AccountBackend())
            {
                // Starting offline with stored credentials and the relogin flag set puts the app
                // on the landing page with no signed-in user, which the first two asserts check.
                var screen = Start(backend, offline: true, () =>
                {
                    Preferences.Set(ApplicationPreferences.NeedReloginOnInternetAvailable, true);
                    SecureStorage.SetAsync(ApplicationPreferences.EmailSecureStorageKey, AccountBackend.Email).Wait();
                    SecureStorage.SetAsync(ApplicationPreferences.PasswordSecureStorageKey, AccountBackend.Password).Wait();
                    SecureStorage.SetAsync(ApplicationPreferences.OrganizationIdSecureStorageKey, AccountBackend.Organization).Wait();
                });
                try
                {
                    Assert.Contains("== SessionLandingPage", screen.ToString());
                    Assert.False(UserManager.Current.IsAuthenticated);

                    // Going online should trigger the sign-in from the stored credentials; the
                    // loop drives the headless platform in 0.2 s steps for up to 10 s until
                    // UserManager reports authenticated.
                    Connectivity.SetOffline(false);
                    var clock = Stopwatch.StartNew();
                    while (!UserManager.Current.IsAuthenticated && clock.Elapsed.TotalSeconds < 10)
                        HeadlessPlatform.Execute("wait 0.2");

                    Assert.True(UserManager.Current.IsAuthenticated, screen.ToString());
                    Assert.Equal("Test", UserManager.Current.UserInfo.FirstName);
                    // The backend log shows the authentication request was answered with 200.
                    Assert.Contains("GET /api/authentication -> 200", backend.Log);
                }
                finally
                {
                    // UserManager.Current is static and shared with other tests, so the flag is
                    // cleared even when an assert above fails.
                    UserManager.Current.IsAuthenticated = false;
                }
            }
        }

        [Fact]
        public void CreateUserOnTheSignUpPageOpensTheWaitingPage()
        {
            var screen = Start(null, offline: false, () => { });
            UserManager.Current.ForgotPasswordInfo = null;
            SharedApp.Current.MainPage.Navigation.PushAsync(new SignUpPage());
            HeadlessPlatform.RunUntilIdle();
            // Clearing the writer after the pushed page settles leaves only what the tap produced,
            // which the StartsWith assert depends on.
            screen.GetStringBuilder().Clear();

            HeadlessPlatform.Execute("tap Sign up");

            Assert.StartsWith("== WaitingForMailActivationPage", screen.ToString());
        }

        static StringWriter Start(AccountBackend backend, bool offline, Action seed)
        {
            var screen = new StringWriter();
            // Every start gets its own temporary data folder, so Preferences and SecureStorage
            // written by earlier tests are not seen.
            Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", Directory.CreateTempSubdirectory("teamreporter-account-").FullName);
            Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, backend?.Url ?? "http://127.0.0.1:9");
            Environment.SetEnvironmentVariable(UriConstants.S3ServiceUrlSetting, backend?.Url ?? "http://127.0.0.1:9");
            Environment.SetEnvironmentVariable(Connectivity.OfflineSetting, offline ? "1" : null);
            HeadlessPlatform.Init(screen);
            SharedApp.Container = TeamReporter.App.Linux.Program.BuildContainer();
            // IsFirstLaunch false plus the version-tracking entry make the app start past the
            // welcome.
            Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);
            // This version ran before (VersionTracking reads this on its first call in the process).
            Preferences.Set("VersionTracking.Versions", AppInfo.VersionString, "xamarin.essentials.versiontracking");
            // seed runs after the data folder and container exist, so its writes land in this
            // test's folder and are read by the App built next.
            seed();
            // Cleared after seeding, so the App starts signed out even if an earlier test left the
            // shared UserManager authenticated.
            UserManager.Current.IsAuthenticated = false;

            // Constructing App starts it; RunUntilIdle lets its start-up navigation finish, so the
            // screen holds the first page before it is returned.
            new SharedApp();
            HeadlessPlatform.RunUntilIdle();
            return screen;
        }
    }
}
