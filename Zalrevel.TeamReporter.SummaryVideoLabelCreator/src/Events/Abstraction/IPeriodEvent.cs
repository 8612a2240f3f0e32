/*
 * Summary of events over a time window. Its count fields tally the boolean quality flags of
 * `IEvent`.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction
{
    public interface IPeriodEvent
    {
        EventType EventType { get; set; }
        long EventStartTime { get; set; }
        long EventDuration { get; set; }
        double MaxOfEventWave { get; set; }
        double MinOfEventWave { get; set; }
        /// <summary>
        /// A mean time point for the window, in addition to its start and duration.
        /// </summary>
        long EventMeanTime { get; set; }
        int Rate { get; set; }
        int DifRate { get; set; }
        /// <summary>
        /// The `Number…` and `…Count` fields count events in the window that had the matching
        /// `IEvent` flag.
        /// </summary>
        int NumberOfTooHighRate { get; set; }
        int NumberOfTooLowRate { get; set; }
        int NumberOfIncompleteRelease { get; set; }
        int NumberOfBadHandPosition { get; set; }
        int TooDeepCount { get; set; }
        int TooShallowCount { get; set; }
        int NumberOfGoodEvents { get; set; }
    }
}
