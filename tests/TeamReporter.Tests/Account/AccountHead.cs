using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using TeamReporter.App.Shared.Constants;
using Xamarin.Essentials;
using Xunit;

namespace TeamReporter.Tests.Account
{
    // The backend stand-in (the built Backend.dll) as a process on a free loopback port, with a new data folder that
    // the seed account is copied into. Stop and Start again forget the issued tokens (they are kept in memory).
    public sealed class AccountBackend : IDisposable
    {
        public const string Organization = "demo-org", Email = "trainee@example.com", Password = "Compress-30x2";

        readonly StringBuilder log = new StringBuilder();
        Process process;

        public string DataFolder { get; } = Directory.CreateTempSubdirectory("teamreporter-account-backend-").FullName;
        public int Port { get; } = TestProcesses.FreePort();
        public string Url => $"http://127.0.0.1:{Port}";

        // The requests it answered, one a line: "POST /api/logout -> 200".
        public string Log
        {
            get { lock (log) return log.ToString(); }
        }

        public AccountBackend() => Start();

        public void Start()
        {
            process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { TestProcesses.BackendDll(), $"--Port={Port}", $"--DataFolder={DataFolder}" }, UseShellExecute = false, RedirectStandardOutput = true });
            process.OutputDataReceived += (sender, e) => { lock (log) log.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            TestProcesses.WaitForPort(Port);
        }

        public void Stop()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
            process.Dispose();
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(DataFolder, true);
        }

    }

    // The head (TeamReporter.App.Linux) as its own process, as the README's command starts it, pointed at the
    // backend. Lines are typed while it runs; WaitFor reads the screen until a text shows.
    public sealed class AccountHead : IDisposable
    {
        public static readonly string[] SignIn = { "type 2 " + AccountBackend.Organization, "type 3 " + AccountBackend.Email, "type 4 " + AccountBackend.Password, "tap Sign in" };

        readonly Process process;
        readonly StringBuilder screen = new StringBuilder();
        int mark;

        public string DataFolder { get; }

        // welcomeSeen: this version ran before and its welcome was passed, so the app starts on its next page.
        public AccountHead(AccountBackend backend, bool welcomeSeen = true, bool offline = false, string manikinSession = null, string dataFolder = null, string battery = null)
        {
            DataFolder = dataFolder ?? Directory.CreateTempSubdirectory("teamreporter-account-").FullName;
            var folder = AppContext.BaseDirectory;
            if (welcomeSeen)
                InDataFolder(() =>
                {
                    var version = AssemblyName.GetAssemblyName(Path.Combine(folder, "TeamReporter.App.Linux.dll")).Version;
                    Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);
                    Preferences.Set("VersionTracking.Versions", $"{version.Major}.{version.Minor}.{Math.Max(0, version.Build)}", "xamarin.essentials.versiontracking");
                    return 0;
                });

            var startInfo = TestProcesses.Head(DataFolder);
            startInfo.Environment[UriConstants.BackendUrlSetting] = backend?.Url ?? "http://127.0.0.1:9";
            startInfo.Environment[UriConstants.S3ServiceUrlSetting] = backend?.Url ?? "http://127.0.0.1:9";
            startInfo.Environment[Connectivity.OfflineSetting] = offline ? "1" : null;
            startInfo.Environment[Battery.LevelSetting] = battery;
            startInfo.Environment["MANIKIN_SESSION_FILE"] = manikinSession == null ? null : Path.Combine(folder, "Ble", "Data", manikinSession);

            process = Process.Start(startInfo);
            process.OutputDataReceived += (sender, e) => { lock (screen) screen.Append(e.Data?.Replace("\r", "")).Append('\n'); };
            process.ErrorDataReceived += (sender, e) => { lock (screen) screen.Append(e.Data).Append('\n'); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string Screen
        {
            get { lock (screen) return screen.ToString(); }
        }

        // Types the lines; the next WaitFor reads the screen from here on.
        public AccountHead Type(params string[] lines)
        {
            lock (screen)
                mark = screen.Length;
            foreach (var line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            return this;
        }

        // The screen since the last Type once it holds the text; with show, the page is shown again until it does.
        public string WaitFor(string text, bool show = false, double seconds = 25)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                string since;
                lock (screen)
                    since = screen.ToString(mark, screen.Length - mark);
                if (since.Contains(text))
                    return since;
                Assert.True(clock.Elapsed.TotalSeconds < seconds && !process.HasExited, $"\"{text}\" did not show:\n{Screen}");
                if (show)
                    process.StandardInput.WriteLine("show");
                Thread.Sleep(show ? 500 : 50);
            }
        }

        // Quits the app; it must end by itself with exit code 0.
        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
            }
            var ended = process.WaitForExit(30000);
            if (!ended)
                process.Kill();
            process.WaitForExit();
            var exitCode = process.ExitCode;
            process.Dispose();
            Directory.Delete(DataFolder, true);
            Assert.True(ended && exitCode == 0, Screen);
        }

        // Runs the read (Preferences, SecureStorage) on the app's data folder.
        public T InDataFolder<T>(Func<T> read)
        {
            var before = Environment.GetEnvironmentVariable("TEAMREPORTER_DATA_DIR");
            Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", DataFolder);
            try
            {
                return read();
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEAMREPORTER_DATA_DIR", before);
            }
        }
    }
}
