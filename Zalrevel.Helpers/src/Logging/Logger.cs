using System;
using System.Diagnostics;

namespace Zalrevel.Helpers.Logging {
    /// <summary>
    /// Writes a line per message to System.Diagnostics.Trace when Flags lets the tag through at
    /// that level; the host adds the trace listeners that keep the lines.
    /// </summary>
    public static class Logger {
        public static void Trace(string message, string tag = "NoFlag") {
            Write(LogLevel.Trace, message, tag, null);
        }

        public static void Info(string message, string tag = "NoFlag") {
            Write(LogLevel.Info, message, tag, null);
        }

        public static void Warn(string message, string tag = "NoFlag", Exception exception = null) {
            Write(LogLevel.Warn, message, tag, exception);
        }

        public static void Error(string message, string tag = "NoFlag", Exception exception = null) {
            Write(LogLevel.Error, message, tag, exception);
        }

        public static void Error(Exception exception, string tag = "NoFlag") {
            Write(LogLevel.Error, exception.Message, tag, exception);
        }

        private static void Write(LogLevel level, string message, string tag, Exception exception) {
            if (!Flags.HasFlag(tag, level)) {
                return;
            }

            var line = $"{DateTime.Now:HH:mm:ss.fff} [{level}] {tag} : {message}";
            if (exception != null) {
                line += Environment.NewLine + exception;
            }

            System.Diagnostics.Trace.WriteLine(line);
        }
    }
}
