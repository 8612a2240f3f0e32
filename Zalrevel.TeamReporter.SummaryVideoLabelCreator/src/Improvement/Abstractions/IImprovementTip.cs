/*
 * A single coaching hint: its kind, a value, when it applies and how long it lasts.
 * `ICalculations.TipForImprovement` returns one.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions
{
    public interface IImprovementTip
    {
        HintType HintType { get; set; }
        double HintValue { get; set; }
        long TimeStamp { get; set; }
        long DurationOfHint { get; set; }
    }
}
