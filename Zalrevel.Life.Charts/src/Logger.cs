/*
 * Global logging settings, holding the levels to show and the logger instance that is used.
 */
using Zalrevel.Life.Charts.Helpers.Logging;

namespace Zalrevel.Life.Charts
{
    public static class Logger
    {
        public static LoggingLevel LoggingLevelsToShow { get; set; } = LoggingLevel.All;
        public static ILoggerImplementation Instance { get; set; } = new DebugWriteLineLogger();
    }
}
