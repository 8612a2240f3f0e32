namespace Zalrevel.Life.Charts.Helpers.Logging
{
    /// <summary>
    /// Where the chart library's log lines go; see Logger.Instance.
    /// </summary>
    public interface ILoggerImplementation
    {
        void Log(LoggingLevel level, string message);
    }
}
