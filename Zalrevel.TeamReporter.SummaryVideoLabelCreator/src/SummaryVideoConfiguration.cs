namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator
{
    /// <summary>
    /// Settings of the summary calculations, shared through Singleton. The score thresholds are
    /// inclusive lower bounds of each performance level; the limits judge single events.
    /// </summary>
    public class SummaryVideoConfiguration
    {
        /// <summary>
        /// Number of consecutive compressions in one moving window.
        /// </summary>
        public int MovingAveragePeriodForCompressions { get; set; } = 10;

        public int PerfectTotalScoreThreshold { get; set; } = 90;
        public int ExpertTotalScoreThreshold { get; set; } = 75;
        public int IntermediateTotalScoreThreshold { get; set; } = 50;
        public int PerfectFlowFractionScoreThreshold { get; set; } = 80;
        public int ExpertFlowFractionScoreThreshold { get; set; } = 70;
        public int IntermediateFlowFractionScoreThreshold { get; set; } = 60;

        /// <summary>
        /// Depth in mm, rate per minute, volume in ml; a value inside the bounds is good.
        /// </summary>
        public double CompressionDepthLowerLimit { get; set; } = 50;
        public double CompressionDepthUpperLimit { get; set; } = 60;
        public int CompressionRateLowerLimit { get; set; } = 100;
        public int CompressionRateUpperLimit { get; set; } = 120;
        public double VentilationVolumeLowerLimit { get; set; } = 500;
        public double VentilationVolumeUpperLimit { get; set; } = 600;
    }
}
