using System;
using System.IO;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.Development;
using TeamReporter.Tests.Ble;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Headless;
using Xunit;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.Tests.DebugInfo
{
    // The app as the head starts it, in this process, connected through ManikinManager to the sample manikin of
    // the BLE tests (one Bluetooth stack per process, so in their collection); the page is opened as ManikinInfoTab's
    // hidden Debug Info button opens it.
    [Collection(SimulatedManikinCollection.Name)]
    public class ManikinDebugInfoTests
    {
        readonly SimulatedManikinFixture manikin;

        public ManikinDebugInfoTests(SimulatedManikinFixture manikin) => this.manikin = manikin;

        [Fact]
        public void TheDebugInfoPageShowsTheManikinsValuesAndTheSwitchSetsTheTimeStampRelations()
        {
            var screen = new StringWriter();
            Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", Directory.CreateTempSubdirectory("teamreporter-debuginfo-").FullName);
            HeadlessPlatform.Init(screen);
            HeadlessPlatform.Execute("wait 1");
            SharedApp.Container = TeamReporter.App.Linux.Program.BuildContainer();
            Preferences.Set("VersionTracking.Versions", AppInfo.VersionString, "xamarin.essentials.versiontracking");
            Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);
            new SharedApp();
            HeadlessPlatform.RunUntilIdle();
            try
            {
                Run(ManikinManager.Current.Connect(false));
                Assert.True(ManikinManager.Current.IsConnected, ManikinManager.Current.ConnectionState.ToString());

                NavigationHelper.OpenModal(new ContentPage { Content = new ManikinDebugInfo() });
                HeadlessPlatform.Execute("wait 1");
                screen.GetStringBuilder().Clear();
                HeadlessPlatform.Execute("show");
                var page = screen.ToString();

                // Battery 85 %, session stopped, no inactivity yet, depth 50-60 mm, volume 500-600 ml; the switch
                // starts from the setting (on).
                Assert.Contains("label \"Battery Level (%):\"\n  2. label \"0.85\"", page);
                Assert.Contains("label \"SessionState:\"\n  4. label \"Stop\"", page);
                Assert.Contains("label \"CompressionInactivityTime:\"\n  6. label \"0\"", page);
                Assert.Contains("label \"Compression Lower Limit:\"\n  9. label \"50\"", page);
                Assert.Contains("label \"Compression Upper Limit:\"\n 11. label \"60\"", page);
                Assert.Contains("label \"Ventilation Lower Limit:\"\n 16. label \"500\"", page);
                Assert.Contains("label \"Ventilation Upper Limit:\"\n 18. label \"600\"", page);
                Assert.Contains("20. switch on", page);

                HeadlessPlatform.Execute("toggle 20");
                Assert.False(ManikinManager.Current.SessionInfo.UseManikinTimeStampRelations);
                HeadlessPlatform.Execute("tap Back");
                Assert.Empty(Application.Current.MainPage.Navigation.ModalStack);
            }
            finally
            {
                ManikinManager.Current.SessionInfo.UseManikinTimeStampRelations = true;
                Run(ManikinManager.Current.DisconnectDevice());
                Run(manikin.ForgetDisconnectedDevicesAsync());
            }
        }

        // The app's awaits go on on the platform's loop (this thread), so it runs until the task is done.
        static void Run(Task task)
        {
            for (var i = 0; i < 100 && !task.IsCompleted; i++)
                HeadlessPlatform.Execute("wait 0.2");
            Assert.True(task.IsCompleted);
        }
    }
}
