/*
 * Unified event produced from compression, ventilation, inactivity and shock records, carrying
 * timing, wave extremes, rate and quality flags.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction
{
    public interface IEvent
    {
        EventType EventType { get; set; }
        long EventStartTime { get; set; }
        /// <summary>
        /// Both end time and duration are settable, and nothing here keeps them consistent.
        /// `Cycle.CycleDuration` uses start plus duration.
        /// </summary>
        long EventEndTime { get; set; }
        long EventDuration { get; set; }
        double MaxOfEventWave { get; set; }
        double MinOfEventWave { get; set; }
        int Rate { get; set; }
        /// <summary>
        /// The quality flags below are independent booleans, one per fault kind.
        /// </summary>
        bool GoodEvent { get; set; }
        bool TooMuchWaveValue { get; set; }
        bool TooShallowWaveValue { get; set; }
        bool HighRate { get; set; }
        bool LowRate { get; set; }
        bool IncompleteRelease { get; set; }
        bool GoodHandPosition { get; set; }
    }
}
