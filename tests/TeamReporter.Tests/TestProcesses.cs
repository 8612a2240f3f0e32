using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace TeamReporter.Tests
{
    // The processes the tests start: the head (TeamReporter.App.Linux), as the README's command starts it, and the
    // built backend stand-in.
    static class TestProcesses
    {
        // From the first start past the Welcome page: the intro shows for 3 s; item 11 is the last slide's
        // indicator, whose slide holds Continue.
        public static readonly string[] PassWelcome = { "wait 3.5", "tap 11", "tap Continue" };

        // The head on the app's data folder, with its input and output redirected; it runs on this test assembly's
        // dependencies.
        public static ProcessStartInfo Head(string dataFolder)
        {
            var folder = AppContext.BaseDirectory;
            var tests = Assembly.GetExecutingAssembly().GetName().Name;
            var startInfo = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var argument in new[] { "exec", "--depsfile", Path.Combine(folder, tests + ".deps.json"),
                "--runtimeconfig", Path.Combine(folder, tests + ".runtimeconfig.json"), Path.Combine(folder, "TeamReporter.App.Linux.dll") })
                startInfo.ArgumentList.Add(argument);
            startInfo.Environment["TEAMREPORTER_DATA_DIR"] = dataFolder;
            return startInfo;
        }

        // Runs the head with the typed lines and `quit`; it must end by itself with exit code 0. Returns the screen.
        public static string RunHead(ProcessStartInfo startInfo, params string[] lines)
        {
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", lines) + "\nquit\n");
                process.StandardInput.Close();
                var ended = process.WaitForExit(60000);
                if (!ended)
                    process.Kill();
                process.WaitForExit();
                var screen = output.Result.Replace("\r", "");
                Xunit.Assert.True(ended && process.ExitCode == 0, screen + error.Result);
                return screen;
            }
        }

        // A video's length in seconds, as ffprobe reads it.
        public static double Duration(string video)
        {
            var startInfo = new ProcessStartInfo("ffprobe") { UseShellExecute = false, RedirectStandardOutput = true };
            foreach (var argument in new[] { "-v", "error", "-show_entries", "format=duration", "-of", "csv=p=0", video })
                startInfo.ArgumentList.Add(argument);
            using (var ffprobe = Process.Start(startInfo))
            {
                var output = ffprobe.StandardOutput.ReadToEnd();
                ffprobe.WaitForExit();
                return double.Parse(output.Trim(), CultureInfo.InvariantCulture);
            }
        }

        // The repository holding this source file holds the built backend stand-in.
        public static string BackendDll([CallerFilePath] string source = null)
        {
            var folder = new DirectoryInfo(Path.GetDirectoryName(source));
            while (!File.Exists(Path.Combine(folder.FullName, "TeamReporter.sln")))
                folder = folder.Parent;
            return Directory.GetFiles(Path.Combine(folder.FullName, "stubs", "Backend", "bin"), "Backend.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
        }

        // Waits until the backend stand-in listens on the port.
        public static void WaitForPort(int port)
        {
            for (var i = 0; i < 200; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The backend stand-in did not start.");
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
