namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock
{
    /// <summary>
    /// The pauses around one shock, in milliseconds: from the end of the compressions before it
    /// to the shock (pre), from the shock to the next compression (post), and both together (peri).
    /// </summary>
    public class PeriShockEventInfo
    {
        public int ShockTime { get; set; }
        public int PreShockPause { get; set; }
        public int PostShockPause { get; set; }
        public int PeriShockPause { get; set; }
    }
}
