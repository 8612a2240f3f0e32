/*
 * Score snapshot holding a total, per-area scores and many integer reductions.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface IScore
    {
        /// <summary>
        /// `TimeStamp` places the snapshot in time.
        /// </summary>
        long TimeStamp { get; set; }
        int TotalScore { get; set; }
        int CompressionScore { get; set; }
        /// <summary>
        /// Most reduction property names are the `Description` strings on `HintType`.
        /// `CompressionDepthStrokeReleaseScoreReduction` and the `VentsPerMinute` reductions have
        /// no matching hint.
        /// </summary>
        int FlowFractionScoreReduction { get; set; }
        int CompressionReleaseScoreReduction { get; set; }
        int CompressionDepthScoreReduction { get; set; }
        int CompressionDeepDepthScoreReduction { get; set; }
        int CompressionDepthStrokeReleaseScoreReduction { get; set; }
        int CompressionRateLowScoreReduction { get; set; }
        int CompressionRateHighScoreReduction { get; set; }
        int CompressionHandPositionScoreReduction { get; set; }
        int CompressionCyclesScoreReduction { get; set; }
        /// <summary>
        /// The ventilation score and its reductions mirror the compression block above.
        /// </summary>
        int VentilationScore { get; set; }
        int VentilationShallowScoreReduction { get; set; }
        int VentilationExcessiveScoreReduction { get; set; }
        int VentilationRateLowScoreReduction { get; set; }
        int VentilationRateHighScoreReduction { get; set; }
        int VentilationCyclesScoreReduction { get; set; }
        /// <summary>
        /// The pre-ventilation reductions are named differently from their hint descriptions,
        /// `PreVentsTooFewScoreReduction` and `PreVentsTooManyScoreReduction`.
        /// </summary>
        int VentilationTooFewPreVentsScoreReduction { get; set; }
        int VentilationTooManyPreVentsScoreReduction { get; set; }
        int SlowInflationTimeScoreReduction { get; set; }
        int FastInflationTimeScoreReduction { get; set; }
        int VentsPerMinuteSlowScoreReduction { get; set; }
        int VentsPerMinuteFastScoreReduction { get; set; }
    }
}
