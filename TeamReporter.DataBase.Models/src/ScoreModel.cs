/*
 * Holds a flat, non-nullable snapshot of a session's score for the summary video labels: a total,
 * then a compression score and a ventilation score, each followed by the reductions taken off it.
 * SessionScoringModel.GetScoreForVideo builds it by reading .Value on that class's nullable
 * properties. If any of those sources is null, the call throws InvalidOperationException.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;

namespace TeamReporter.DataBase.Models
{
    public class ScoreModel : IScore
    {
        public long TimeStamp { get; set; }

        public int TotalScore { get; set; }
        public int CompressionScore { get; set; }
        public int FlowFractionScoreReduction { get; set; }
        /// <summary>
        /// GetScoreForVideo fills this from CompReleaseReductionScore. The names differ on the two
        /// sides, so a rename on either side must be matched in that method.
        /// </summary>
        public int CompressionReleaseScoreReduction { get; set; }
        public int CompressionDepthScoreReduction { get; set; }
        public int CompressionDeepDepthScoreReduction { get; set; }
        public int CompressionDepthStrokeReleaseScoreReduction { get; set; }
        public int CompressionRateLowScoreReduction { get; set; }
        public int CompressionRateHighScoreReduction { get; set; }
        public int CompressionHandPositionScoreReduction { get; set; }
        public int CompressionCyclesScoreReduction { get; set; }

        /// <summary>
        /// Most ventilation reductions below come from sources with Vent, PreVents or InflationTime
        /// prefixes. For example, SlowInflationTimeScoreReduction is filled from
        /// InflationTimeSlowScoreReduction.
        /// </summary>
        public int VentilationScore { get; set; }
        public int VentilationShallowScoreReduction { get; set; }
        public int VentilationExcessiveScoreReduction { get; set; }
        public int VentilationRateLowScoreReduction { get; set; }
        public int VentilationRateHighScoreReduction { get; set; }
        public int VentilationCyclesScoreReduction { get; set; }
        public int VentilationTooFewPreVentsScoreReduction { get; set; }
        public int VentilationTooManyPreVentsScoreReduction { get; set; }
        public int SlowInflationTimeScoreReduction { get; set; }
        public int FastInflationTimeScoreReduction { get; set; }
        public int VentsPerMinuteSlowScoreReduction { get; set; }
        public int VentsPerMinuteFastScoreReduction { get; set; }
    }
}
