/*
 * Starts the head as a separate process on a temporary data folder, and starts it again on the
 * same folder to see what a new start keeps. After the welcome pages, the next start opens on the
 * login page. After a sign-in, the next start is signed in again, or, when the backend cannot be
 * reached, shows the login page with the organization id filled in.
 */
using System;
using System.IO;
using System.Linq;
using TeamReporter.App.Shared.Constants;
using Xunit;

namespace TeamReporter.Tests.Head
{
    // The head (TeamReporter.App.Linux) runs as its own process, as the README's command starts it, with the
    // typed lines piped in: a process of its own is a fresh start (VersionTracking and the app are per process).
    public class HeadStartTests
    {
        [Fact]
        public void FirstLaunchShowsTheWelcomePageThenTheLoginPageAndASecondStartKeepsThePreferencesOfTheFirst()
        {
            // Both runs share this folder, so the second start sees the preferences the first one
            // saved.
            var dataFolder = NewDataFolder();
            var first = RunHead(dataFolder, TestProcesses.PassWelcome);

            var second = RunHead(dataFolder);

            Assert.StartsWith("== WelcomePage", first);
            // Tapping Continue must lead straight to the login page.
            Assert.Contains("> tap Continue\n== LoginPage", first);
            Assert.StartsWith("== LoginPage", second);
        }

        [Fact]
        public void AReturningUserIsSignedInAgainAtTheStartAndWithoutTheBackendFindsTheOrganizationIdOnTheLoginPage()
        {
            var dataFolder = NewDataFolder();
            using (var backend = new Account.AccountBackend())
            {
                Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, backend.Url);
                try
                {
                    RunHead(dataFolder, Feed.FeedFixture.SignIn);

                    var signedIn = RunHead(dataFolder);
                    // No backend answers there.
                    Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, $"http://127.0.0.1:{TestProcesses.FreePort()}");
                    var signedOut = RunHead(dataFolder);

                    Assert.StartsWith("== SessionLandingPage", signedIn);
                    // Split returns one more part than there are matches, so 2 means exactly two
                    // successful authentication requests reached this backend. The third head
                    // targets the free port instead.
                    Assert.Equal(2, backend.Log.Split("GET /api/authentication -> 200").Length - 1);
                    Assert.StartsWith("== LoginPage", signedOut);
                    // The organization id typed at sign-in is shown again even though the sign-in
                    // failed.
                    Assert.Contains("entry [Organization id] \"demo-org\"", signedOut);
                }
                finally
                {
                    // Setting null removes the variable from the process environment.
                    Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, null);
                }
            }
        }

        static string NewDataFolder() => Directory.CreateTempSubdirectory("teamreporter-head-").FullName;

        static string RunHead(string dataFolder, params string[] lines) => TestProcesses.RunHead(TestProcesses.Head(dataFolder), lines);
    }
}
