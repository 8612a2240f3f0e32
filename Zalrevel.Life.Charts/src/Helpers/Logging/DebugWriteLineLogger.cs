using System.Diagnostics;

namespace Zalrevel.Life.Charts.Helpers.Logging
{
    public class DebugWriteLineLogger : ILoggerImplementation
    {
        public void Log(LoggingLevel level, string message)
        {
            Debug.WriteLine($"{level}: {message}");
        }
    }
}
