/*
 * Summary of one window of consecutive compressions from GetCompressionsInPeriodWindow. The window
 * spans from the first compression's start to the last one's end, and EventMeanTime is the
 * midpoint of that span. Rate is the rounded mean rate and DifRate its distance outside the rate
 * limits, while the counts tally the window's events flagged by each check.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Model
{
    public class PeriodWindowEvent : IPeriodEvent
    {
        public EventType EventType { get; set; }
        public long EventStartTime { get; set; }
        public long EventDuration { get; set; }
        public double MaxOfEventWave { get; set; }
        public double MinOfEventWave { get; set; }
        public long EventMeanTime { get; set; }
        public int Rate { get; set; }
        public int DifRate { get; set; }
        public int NumberOfTooHighRate { get; set; }
        public int NumberOfTooLowRate { get; set; }
        public int NumberOfIncompleteRelease { get; set; }
        public int NumberOfBadHandPosition { get; set; }
        public int TooDeepCount { get; set; }
        public int TooShallowCount { get; set; }
        public int NumberOfGoodEvents { get; set; }
    }
}
