using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Linux.Services
{
    /// <summary>
    /// Runs Debian's ffmpeg for the app. The command line is split as the phone's ffmpeg library
    /// splits it: at spaces, with single or double quotes grouping (the quotes are dropped, a quote
    /// after a backslash is kept as it is) and no shell in between.
    /// </summary>
    public class FFmpegKitService : IFFmpegKitService
    {
        public int Execute(string command)
        {
            var startInfo = new ProcessStartInfo("ffmpeg")
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };

            // The library never asks on the console, so an existing output file is not overwritten
            // unless the command says -y.
            startInfo.ArgumentList.Add("-nostdin");

            foreach (var argument in ParseArguments(command))
            {
                startInfo.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(startInfo))
            {
                var log = process.StandardError.ReadToEnd();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    System.Console.Error.WriteLine($"[ffmpeg] exit code {process.ExitCode}: {log.Trim().Split('\n')[^1]}");
                }

                return process.ExitCode;
            }
        }

        /// <summary>
        /// On the phone ffmpeg runs inside the app's process and this keeps its signal handler off
        /// a signal. Here ffmpeg runs in a process of its own, so its handlers never reach the app.
        /// </summary>
        public void IgnoreSignal()
        {
        }

        public static List<string> ParseArguments(string command)
        {
            var arguments = new List<string>();
            var current = new StringBuilder();
            var inSingleQuote = false;
            var inDoubleQuote = false;

            for (var i = 0; i < command.Length; i++)
            {
                var c = command[i];
                var escaped = i > 0 && command[i - 1] == '\\';

                if (c == ' ' && !inSingleQuote && !inDoubleQuote)
                {
                    if (current.Length > 0)
                    {
                        arguments.Add(current.ToString());
                        current.Clear();
                    }
                }
                else if (c == '\'' && !escaped && !inDoubleQuote)
                {
                    inSingleQuote = !inSingleQuote;
                }
                else if (c == '"' && !escaped && !inSingleQuote)
                {
                    inDoubleQuote = !inDoubleQuote;
                }
                else
                {
                    current.Append(c);
                }
            }

            if (current.Length > 0)
            {
                arguments.Add(current.ToString());
            }

            return arguments;
        }
    }
}
