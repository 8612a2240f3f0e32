/*
 * The two integers from which `ICalculations` derives performance levels.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels
{
    public interface IScoreForMessageLevel
    {
        int TotalScore { get; set; }
        /// <summary>
        /// Paired with `PerformanceScoreType.HandsOnTime` and the flow fraction level.
        /// </summary>
        int PercentageHandsOnTime { get; set; }
    }
}
