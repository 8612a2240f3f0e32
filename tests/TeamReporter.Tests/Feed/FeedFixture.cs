using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using SharedApp = TeamReporter.App.Shared.App;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Headless;
using Xunit;

namespace TeamReporter.Tests.Feed
{
    // The backend stand-in (the built Backend.dll) runs as a process on a free loopback port; the app's services
    // run in this process on the container the head builds, signed in as the seed account. One container for the
    // collection: SessionUploadingManager.Current keeps the services of the container it was first used with.
    public sealed class FeedFixture : IDisposable
    {
        readonly Account.AccountBackend backend = new Account.AccountBackend();
        readonly string[] settings = { "TEAMREPORTER_DATA_DIR", UriConstants.BackendUrlSetting, UriConstants.S3ServiceUrlSetting };
        readonly Dictionary<string, string> previous = new Dictionary<string, string>();

        public string BackendData => backend.DataFolder;
        public string AppData { get; } = Directory.CreateTempSubdirectory("teamreporter-feed-app-").FullName;
        public string Url => backend.Url;

        public FeedFixture()
        {
            foreach (var setting in settings)
                previous[setting] = Environment.GetEnvironmentVariable(setting);
            Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", AppData);
            Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, Url);
            Environment.SetEnvironmentVariable(UriConstants.S3ServiceUrlSetting, Url);
            // This version ran before (VersionTracking reads this on its first call in the process).
            Preferences.Set("VersionTracking.Versions", AppInfo.VersionString, "xamarin.essentials.versiontracking");
            Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);
            // As the head starts it; the awaits below continue on the thread pool, not on the platform's loop.
            var context = SynchronizationContext.Current;
            HeadlessPlatform.Init(TextWriter.Null);
            SynchronizationContext.SetSynchronizationContext(context);
            SharedApp.Container = TeamReporter.App.Linux.Program.BuildContainer();
            new SharedApp();
            // The upload manager takes its services from the container on its first use: a new one, as in a new app
            // process, so an earlier test's container is not used.
            typeof(SessionUploadingManager).GetProperty(nameof(SessionUploadingManager.Current)).SetValue(null, Activator.CreateInstance(typeof(SessionUploadingManager), true));
            SharedApp.Container.Resolve<IAuthenticationService>().Login(Account.AccountBackend.Email, Account.AccountBackend.Password, Account.AccountBackend.Organization).GetAwaiter().GetResult();
        }

        // A recorded session (Data/last_session.json, as SaveSessionData wrote it) with its video files in the data folder.
        public SessionRecordingManager RecordedSession()
        {
            var data = Path.Combine(AppContext.BaseDirectory, "Feed", "Data");
            var session = SessionRecordingManager.RestoreSessionDataFromJson(File.ReadAllText(Path.Combine(data, "last_session.json")));
            var storage = SharedApp.Container.Resolve<IDeviceStorageService>();
            File.Copy(Path.Combine(data, "session.mp4"), storage.GetLocalFilePath(session.CurrentSessionData.VideoFilePath), true);
            File.Copy(Path.Combine(data, "session.mp4"), storage.GetLocalFilePath(session.CurrentSessionData.HighlightVideoFilePath), true);
            return session;
        }

        // A session of the seed account as the backend keeps an imported one, with its two videos and session data.
        public string SeedSession(DateTime date, string notes)
        {
            var id = Guid.NewGuid().ToString("N");
            var objects = Directory.CreateDirectory(Path.Combine(BackendData, "s3", "teamreporter-sessions", "u-1001")).FullName;
            Directory.CreateDirectory(Path.Combine(BackendData, "s3etags", "teamreporter-sessions", "u-1001"));
            var video = Path.Combine(AppContext.BaseDirectory, "Feed", "Data", "session.mp4");
            File.Copy(video, Path.Combine(objects, id + "-v.mp4"));
            File.Copy(video, Path.Combine(objects, id + "-h.mp4"));
            Directory.CreateDirectory(Path.Combine(BackendData, "sessions", id, "files"));
            File.WriteAllText(Path.Combine(BackendData, "sessions", id, "session.json"), $"{{\"SessionId\":\"{id}\",\"UserId\":\"u-1001\",\"Date\":\"{date:O}\",\"Notes\":\"{notes}\",\"FileNames\":[{{\"Name\":\"{id}-v.mp4\",\"Index\":0}},{{\"Name\":\"{id}-h.mp4\",\"Index\":1}}]}}");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Feed", "Data", "last_session.json"), Path.Combine(BackendData, "sessions", id, "files", "sessionData"));
            return id;
        }

        // Runs the head as the README starts it, with the typed lines and `quit`, on a new data folder against the
        // backend; it must end by itself with exit code 0. Returns the screen.
        public string RunHead(params string[] lines)
        {
            var startInfo = TestProcesses.Head(Directory.CreateDirectory(Path.Combine(AppData, "head-" + Guid.NewGuid().ToString("N"))).FullName);
            startInfo.Environment[UriConstants.BackendUrlSetting] = Url;
            startInfo.Environment[UriConstants.S3ServiceUrlSetting] = Url;

            return TestProcesses.RunHead(startInfo, lines);
        }

        // From the first start to the signed-in feed: the intro, the last slide's Continue, then the sign-in.
        public static readonly string[] SignIn = TestProcesses.PassWelcome.Concat(Account.AccountHead.SignIn).Append("wait 3").ToArray();

        public void Dispose()
        {
            backend.Dispose();
            foreach (var setting in settings)
                Environment.SetEnvironmentVariable(setting, previous[setting]);
            Directory.Delete(AppData, true);
        }
    }

    [CollectionDefinition("Feed")]
    public class FeedCollection : ICollectionFixture<FeedFixture>
    {
    }
}
