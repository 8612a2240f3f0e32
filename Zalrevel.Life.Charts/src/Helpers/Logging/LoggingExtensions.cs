using System.Runtime.CompilerServices;

namespace Zalrevel.Life.Charts.Helpers.Logging
{
    /// <summary>
    /// Logs "Type.Member: message" through Logger.Instance for the levels in
    /// Logger.LoggingLevelsToShow.
    /// </summary>
    public static class LoggingExtensions
    {
        public static void Trace(this object sender, string message, [CallerMemberName] string callerName = null)
        {
            Log(LoggingLevel.Trace, sender, message, callerName);
        }

        public static void Warn(this object sender, string message, [CallerMemberName] string callerName = null)
        {
            Log(LoggingLevel.Warn, sender, message, callerName);
        }

        private static void Log(LoggingLevel level, object sender, string message, string callerName)
        {
            if ((Logger.LoggingLevelsToShow & level) == 0)
                return;
            Logger.Instance?.Log(level, $"{sender?.GetType().Name}.{callerName}: {message}");
        }
    }
}
