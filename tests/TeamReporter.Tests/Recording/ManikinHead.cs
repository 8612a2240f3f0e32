using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TeamReporter.Tests.Recording
{
    // The head (TeamReporter.App.Linux) as its own process, as in Head/HeadStartTests, in range of the
    // simulated manikin of a session file, typed into line by line: Until waits for a text on the screen,
    // so a test goes on as soon as the app is there instead of after fixed waits.
    sealed class ManikinHead : IDisposable
    {
        public static readonly string SessionFile = Path.Combine(AppContext.BaseDirectory, "Recording", "Data", "recorded-session.txt");

        readonly Process process;
        readonly StringBuilder screen = new StringBuilder();
        int seen;

        public ManikinHead(string sessionFile)
        {
            DataFolder = Directory.CreateTempSubdirectory("teamreporter-recording-").FullName;
            var startInfo = TestProcesses.Head(DataFolder);
            startInfo.Environment["MANIKIN_SESSION_FILE"] = sessionFile;

            process = Process.Start(startInfo);
            process.OutputDataReceived += (sender, e) => { lock (screen) screen.Append(e.Data).Append('\n'); };
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string DataFolder { get; }

        public string FilesFolder => Path.Combine(DataFolder, "files");

        public string Screen
        {
            get { lock (screen) return screen.ToString(); }
        }

        public void Type(params string[] lines)
        {
            foreach (var line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        // Looks at the screen (`show`) every half second until the text is on it; returns the screen
        // printed since the last Until.
        public string Until(string text, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var now = Screen;
                var index = now.IndexOf(text, seen, StringComparison.Ordinal);
                if (index >= 0)
                {
                    var since = now.Substring(seen);
                    seen = index + text.Length;
                    return since;
                }
                Assert.True(DateTime.UtcNow < deadline && !process.HasExited, $"\"{text}\" never came:\n{now.Substring(seen)}");
                Type("wait 0.5", "show");
                Thread.Sleep(500);
            }
        }

        // The number of an item of the last page printed, e.g. Number("tap \"ToggleButton\"").
        public int Number(string item)
        {
            var now = Screen;
            var page = now.Substring(now.LastIndexOf("\n== ", StringComparison.Ordinal));
            var match = Regex.Match(page, @"\n\s*(\d+)\. " + Regex.Escape(item));
            Assert.True(match.Success, $"no {item} on:\n{page}");
            return int.Parse(match.Groups[1].Value);
        }

        // From the first start to the Train tab, trying the app without an account.
        public static readonly string[] ToTraining = TestProcesses.PassWelcome.Concat(new[] { "tap Try first", "Try first", "tap Train" }).ToArray();

        // From the start to the training settings tab, connected to the manikin ("Try first", no account).
        public void ConnectFromTheStart()
        {
            Type(ToTraining);
            Until("[alert] No manikin connected");
            Type("Connect");
            Until("== ConnectionPage");
            Until("button \"Continue\"");
            Type("tap Continue");
            Until("label \"Training session\"");
        }

        // A one-minute training session, its countdown skipped: the recording runs from here on.
        public void StartRecording()
        {
            Type("tap 3", "tap 3", "tap 3", "tap 3", "tap 3", "tap 6");
            Until("== SetupCameraPage");
            Type("tap ToggleButton");
            Until("tap \"Start now\"");
            Type("tap Start now");
            Until("label \"00:59\"");
        }

        // Quits the app; it must end by itself with exit code 0. Returns the whole screen.
        public string Quit()
        {
            Type("quit");
            process.StandardInput.Close();
            var ended = process.WaitForExit(30000);
            Assert.True(ended && process.ExitCode == 0, Screen);
            process.WaitForExit();
            return Screen;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill(true);
            process.Dispose();
        }
    }
}
