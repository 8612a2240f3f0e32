/*
 * Checks two headless Xamarin.Essentials services by what they do. Preferences and secure storage
 * values are written under the folder named by TEAMREPORTER_DATA_DIR and read back from there.
 * Connectivity reports the access set through its environment setting or SetOffline, and raises
 * ConnectivityChanged. Each test saves the environment variable it changes and restores it in a
 * finally block, so later tests see the old value.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Headless;
using Xunit;

namespace TeamReporter.Tests.Platform
{
    /// <summary>
    /// The shared "Xamarin.Forms" collection keeps these tests from running in parallel with the
    /// others in it, which matters because they change process-wide environment variables and
    /// static platform state.
    /// </summary>
    [Collection("Xamarin.Forms")]
    public class EssentialsTests
    {
        [Fact]
        public async Task PreferencesAndSecureStorageAreKeptInTheDataFolder()
        {
            // A new GUID per run gives a folder no earlier run can have filled; format "N" is 32
            // hex digits without dashes.
            var data = Path.Combine(Path.GetTempPath(), "essentials-" + Guid.NewGuid().ToString("N"));
            var other = data + "-other";
            // Saved so the finally block can put back the old value; a null value there removes
            // the variable.
            var before = Environment.GetEnvironmentVariable("TEAMREPORTER_DATA_DIR");
            try
            {
                Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", data);
                Preferences.Set("HasPendingSession", true);
                await SecureStorage.SetAsync("Email", "trainee@example.org");

                // Another data folder has neither value: they are read from the file, not from memory.
                Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", other);
                Assert.False(Preferences.Get("HasPendingSession", false));
                // A key that was never stored reads back as null.
                Assert.Null(await SecureStorage.GetAsync("Email"));

                Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", data);
                Assert.True(Preferences.Get("HasPendingSession", false));
                Assert.Equal("trainee@example.org", await SecureStorage.GetAsync("Email"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", before);
                // The recursive delete also removes the files both stores wrote inside the folder.
                Directory.Delete(data, true);
                Directory.Delete(other, true);
            }
        }

        [Fact]
        public void ConnectivityReportsTheSetAccessAndRaisesConnectivityChanged()
        {
            // The platform is set up before RunUntilIdle runs; what it prints goes to a writer
            // nobody reads here.
            HeadlessPlatform.Init(new StringWriter());
            var before = Environment.GetEnvironmentVariable(Connectivity.OfflineSetting);
            // Nullable, so that null means the event never fired.
            NetworkAccess? changedTo = null;
            EventHandler<ConnectivityChangedEventArgs> handler = (sender, e) => changedTo = e.NetworkAccess;
            Connectivity.ConnectivityChanged += handler;
            try
            {
                // With the setting at "1", access is already None before SetOffline is called.
                Environment.SetEnvironmentVariable(Connectivity.OfflineSetting, "1");
                Assert.Equal(NetworkAccess.None, Connectivity.NetworkAccess);

                Connectivity.SetOffline(false);
                // Runs the work the platform queued, so the checks below see the access and the
                // event after the change.
                HeadlessPlatform.RunUntilIdle();
                Assert.Equal(NetworkAccess.Internet, Connectivity.NetworkAccess);
                Assert.Equal(NetworkAccess.Internet, changedTo);
            }
            finally
            {
                // Unsubscribed, because the handler writes a local of this test and would
                // otherwise run on later tests' changes.
                Connectivity.ConnectivityChanged -= handler;
                Environment.SetEnvironmentVariable(Connectivity.OfflineSetting, before);
            }
        }
    }
}
