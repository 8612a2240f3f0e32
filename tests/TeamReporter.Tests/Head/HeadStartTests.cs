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
        // The intro shows for 3 s; item 11 is the last slide's indicator, whose slide holds Continue.
        static readonly string[] PassWelcome = { "wait 3.5", "tap 11", "tap Continue" };

        [Fact]
        public void FirstLaunchShowsTheWelcomePageThenTheLoginPage()
        {
            var output = RunHead(NewDataFolder(), PassWelcome);

            Assert.StartsWith("== WelcomePage", output);
            Assert.Contains("> tap Continue\n== LoginPage", output);
        }

        [Fact]
        public void QuitEndsTheAppAndASecondStartKeepsThePreferencesOfTheFirst()
        {
            var dataFolder = NewDataFolder();
            RunHead(dataFolder, PassWelcome);

            var output = RunHead(dataFolder);

            Assert.StartsWith("== LoginPage", output);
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
                    RunHead(dataFolder, PassWelcome.Concat(Account.AccountHead.SignIn).Append("wait 3").ToArray());

                    var signedIn = RunHead(dataFolder);
                    // No backend answers there.
                    Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, $"http://127.0.0.1:{TestProcesses.FreePort()}");
                    var signedOut = RunHead(dataFolder);

                    Assert.StartsWith("== SessionLandingPage", signedIn);
                    Assert.Equal(2, backend.Log.Split("GET /api/authentication -> 200").Length - 1);
                    Assert.StartsWith("== LoginPage", signedOut);
                    Assert.Contains("entry [Organization id] \"demo-org\"", signedOut);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, null);
                }
            }
        }

        static string NewDataFolder() => Directory.CreateTempSubdirectory("teamreporter-head-").FullName;

        static string RunHead(string dataFolder, params string[] lines) => TestProcesses.RunHead(TestProcesses.Head(dataFolder), lines);
    }
}
