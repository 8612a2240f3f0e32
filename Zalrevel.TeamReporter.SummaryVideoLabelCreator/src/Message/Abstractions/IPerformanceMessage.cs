/*
 * A performance grade tied to a point in time.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Message.Abstractions
{
    public interface IPerformanceMessage
    {
        long TimeStamp { get; set; }
        PerformanceLevel PerformanceLevel { get; set; }
    }
}
