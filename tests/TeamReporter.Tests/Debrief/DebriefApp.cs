using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Autofac;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models.REST;
using Newtonsoft.Json;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Headless;
using SharedApp = TeamReporter.App.Shared.App;

namespace TeamReporter.Tests.Debrief
{
    // The app as the head starts it (the head's container, the headless platform, App), in this process, with a
    // pending session in a new data folder: a session file from Data/ (written by the app's SaveSessionData) and its
    // video, a test pattern made with Debian's ffmpeg. Signed in, App opens the Debrief of the pending session.
    public sealed class DebriefApp
    {
        public StringWriter Screen { get; } = new StringWriter();

        public string DataFolder { get; } = Directory.CreateTempSubdirectory("teamreporter-debrief-").FullName;

        public SharedApp App { get; private set; }

        // Signed in, App opens the Debrief of the pending session at its start (with no session file: the landing page). A guest is not signed in at the
        // start (App shows the login page), so the guest's Debrief is opened as the end of a recording opens it.
        public static DebriefApp Start(string sessionFile = "last_session.json", bool signedIn = true, bool brokenVideo = false)
        {
            var debrief = new DebriefApp();
            Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", debrief.DataFolder);
            // No backend: whatever an earlier test left, an upload goes to this machine's port 9, where nothing answers.
            Environment.SetEnvironmentVariable(UriConstants.BackendUrlSetting, "http://127.0.0.1:9");
            Environment.SetEnvironmentVariable(UriConstants.S3ServiceUrlSetting, "http://127.0.0.1:9");
            HeadlessPlatform.Init(debrief.Screen);
            // What an earlier app left running (an upload, a navigation) ends on that app, not on this one.
            HeadlessPlatform.Execute("wait 1");
            SharedApp.Container = TeamReporter.App.Linux.Program.BuildContainer();

            // This version ran before (VersionTracking reads this on its first call in the process).
            Preferences.Set("VersionTracking.Versions", AppInfo.VersionString, "xamarin.essentials.versiontracking");
            Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);
            // As a sign-in does, the host is read from the setting.
            UriConstants.DefineHost(null);
            UserManager.Current.IsAuthenticated = signedIn;
            UserManager.Current.UserInfo = signedIn ? new UserInfoModel { FirstName = "Tess", LastName = "Trainee" } : null;
            if (signedIn && sessionFile != null)
                debrief.WriteSession(sessionFile, brokenVideo);

            debrief.App = new SharedApp();
            HeadlessPlatform.RunUntilIdle();
            if (!signedIn)
            {
                debrief.WriteSession(sessionFile, brokenVideo);
                SessionRecordingManager.RestoreLatestSessionData();
                debrief.App.MainPage.Navigation.PushAsync(new DebriefPage());
                HeadlessPlatform.RunUntilIdle();
            }
            return debrief;
        }

        void WriteSession(string sessionFile, bool brokenVideo)
        {
            var storage = SharedApp.Container.Resolve<IDeviceStorageService>();
            var json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Debrief", "Data", sessionFile));
            File.WriteAllText(storage.GetLocalFilePath(SessionRecordingManager.SessionDataFileName), json);
            var session = JsonConvert.DeserializeObject<SessionRecordingManager>(json).CurrentSessionData;
            if (brokenVideo)
                File.WriteAllText(storage.GetLocalFilePath(session.VideoFilePath), "no video");
            else
                MakeVideo(storage.GetLocalFilePath(session.VideoFilePath));
            // A session whose highlight video was built has it beside its video (here the same test pattern).
            if (session.HighlightVideoFilePath != null)
                File.Copy(storage.GetLocalFilePath(session.VideoFilePath), storage.GetLocalFilePath(session.HighlightVideoFilePath));
            Preferences.Set(ApplicationPreferences.HasPendingSession, true);
        }

        // Types the lines; returns what the screen printed meanwhile.
        public string Type(params string[] lines)
        {
            Screen.GetStringBuilder().Clear();
            foreach (var line in lines)
                HeadlessPlatform.Execute(line);
            return Screen.ToString().Replace("\r", "");
        }

        // Waits for the end of the upload that Save and exit started: with nothing answering, its "Upload failed"
        // alert, which it answers with Discard as a user would. False when the alert never came.
        public bool DiscardFailedUpload()
        {
            if (!WaitFor(() => Screen.ToString().Contains("[alert] Upload failed"), 10))
                return false;
            Type("Discard");
            return true;
        }

        // The number of the first item on the screen that reads so (e.g. `button "Save and exit"`).
        public string Number(string item)
        {
            var line = Type("show").Split('\n').First(l => l.Contains(". " + item));
            return line.Trim().Split('.')[0];
        }

        // Runs the app until the condition holds (true) or the time is up (false).
        public bool WaitFor(Func<bool> condition, double seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    return false;
                HeadlessPlatform.Execute("wait 0.2");
            }
            return true;
        }

        // 80 s of test pattern with a silent sound track, as the camera stand-in records.
        public static void MakeVideo(string path)
        {
            var startInfo = new ProcessStartInfo("ffmpeg") { UseShellExecute = false, RedirectStandardError = true };
            foreach (var argument in new[] { "-nostdin", "-y", "-loglevel", "error", "-f", "lavfi", "-i", "testsrc=duration=80:size=640x360:rate=30",
                "-f", "lavfi", "-i", "anullsrc=channel_layout=mono:sample_rate=44100", "-t", "80", "-c:v", "libx264", "-preset", "ultrafast",
                "-pix_fmt", "yuv420p", "-c:a", "aac", path })
                startInfo.ArgumentList.Add(argument);
            using (var ffmpeg = Process.Start(startInfo))
            {
                ffmpeg.StandardError.ReadToEnd();
                ffmpeg.WaitForExit();
            }
        }
    }
}
