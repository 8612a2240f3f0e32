/*
 * Selects which score drives a performance level, with `Description` strings naming the matching
 * `IScore` properties.
 */
using System.ComponentModel;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance
{
    public enum PerformanceScoreType
    {
        [Description("TotalScore")] TotalScore,
        /// <summary>
        /// Hands-on time is tagged with the flow fraction reduction name, matching the
        /// `GetFlowFractionPerformanceLevel` pairing with `PercentageHandsOnTime`.
        /// </summary>
        [Description("FlowFractionScoreReduction")] HandsOnTime
    }
}
