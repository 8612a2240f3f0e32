using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Message
{
    /// <summary>
    /// The performance level reached by one kind of score.
    /// </summary>
    public class ScorePerformanceLevel
    {
        public PerformanceScoreType ScoreType { get; set; }
        public PerformanceLevel PerformanceLevel { get; set; }
    }
}
