/*
 * Improvement hint kinds. Each carries a `Description` string, and most of those strings equal an
 * `IScore` property name.
 */
using System.ComponentModel;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints
{
    public enum HintType
    {
        /// <summary>
        /// Unnumbered members take the previous value plus one, so this list runs from 0 up to 9.
        /// </summary>
        [Description("TotalScore")] Good,
        [Description("CompressionReleaseScoreReduction")] IncompleteRelease,
        [Description("CompressionDepthScoreReduction")] CompressDeeper,
        [Description("CompressionDeepDepthScoreReduction")] CompressionTooDeep,
        [Description("FlowFractionScoreReduction")] FlowFraction,
        [Description("CompressionHandPositionScoreReduction")] WrongHandPosition,
        [Description("CompressionRateLowScoreReduction")] LowCompressionRate,
        [Description("CompressionRateHighScoreReduction")] CompressionRateHigh,
        [Description("VentilationExcessiveScoreReduction")] VentilationVolumeTooMuch,
        [Description("VentilationShallowScoreReduction")] VentilationVolumeTooLittle,
        /// <summary>
        /// The explicit 12 skips 10 and 11. The later values 18 and 20 also skip 17 and 19. Moving
        /// or inserting members shifts every implicit value that follows.
        /// </summary>
        [Description("VentilationRateHighScoreReduction")] VentilationRateHigh = 12,
        [Description("VentilationRateLowScoreReduction")] VentilationRateLow,
        /// <summary>
        /// Unlike its neighbours, this description does not match the matching `IScore` property
        /// name, `VentilationTooFewPreVentsScoreReduction`.
        /// </summary>
        [Description("PreVentsTooFewScoreReduction")] PreVentsTooFewScoreReduction,
        [Description("PreVentsTooManyScoreReduction")] PreVentsTooManyScoreReduction,
        [Description("CompressionCyclesScoreReduction")] CompressionCycles,
        [Description("VentilationCyclesScoreReduction")] VentilationCycles = 18,
        [Description("SlowInflationTimeScoreReduction")] SlowInflationTime = 20,
        [Description("FastInflationTimeScoreReduction")] FastInflationTime,
        /// <summary>
        /// Takes 22, following `FastInflationTime` at 21.
        /// </summary>
        [Description("Unknown")] UnKnown
    }
}
