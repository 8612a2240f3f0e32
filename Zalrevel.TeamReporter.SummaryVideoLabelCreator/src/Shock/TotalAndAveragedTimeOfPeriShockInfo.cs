namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock
{
    /// <summary>
    /// Averages and sums of the pre-, post- and peri-shock pauses of a session, in milliseconds.
    /// </summary>
    public class TotalAndAveragedTimeOfPeriShockInfo
    {
        public int AveragedPreShockPause { get; set; }
        public int AveragedPostShockPause { get; set; }
        public int AveragedPeriShockPause { get; set; }
        public int SumTimeOfPreShockPause { get; set; }
        public int SumTimeOfPostShockPause { get; set; }
        public int SumTimeOfPeriShockPause { get; set; }
    }
}
