namespace TeamReporter.App.Shared.Constants
{
    /// <summary>
    /// Pass marks and thresholds of the debrief. Scores are percentages, pauses are seconds unless
    /// the name says milliseconds.
    /// </summary>
    public static class CprConstants
    {
        public const int CprScorePassValue = 75;

        public const int CcfScorePassValue = 80;

        public const double LongestPauseThreshold = 10;

        public const double PerishockPauseThreshold = 10;

        public const int BadPauseTresholdMs = 10000;

        public const int BadInitialTimeTresholdInSec = 10;

        public const double GoodPercentageCopressionsCycleThreshold = 75;
    }
}
