namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Logging
{
    /// <summary>
    /// Writes a trace line tagged with the sender's type and the calling member.
    /// </summary>
    public static class Logging
    {
        public static void Trace(object sender, string message, string memberName)
        {
            System.Diagnostics.Debug.WriteLine($"[{sender?.GetType().Name}.{memberName}] {message}");
        }
    }
}
