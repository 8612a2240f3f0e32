/*
 * Mutable record of one improvement hint: the HintType, a numeric value, a TimeStamp and a
 * duration, with no behaviour of its own.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement
{
    public class ImprovementTip : IImprovementTip
    {
        public HintType HintType { get; set; }
        public double HintValue { get; set; }
        public long TimeStamp { get; set; }
        public long DurationOfHint { get; set; }
    }
}
