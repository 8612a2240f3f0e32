namespace Zalrevel.Helpers.Logging {
    /// <summary>
    /// Ordered by severity, Trace lowest: Flags lets a message through when its level is at or
    /// above the level set for its tag.
    /// </summary>
    public enum LogLevel {
        Trace,
        Debug,
        Info,
        Warn,
        Error
    }
}
