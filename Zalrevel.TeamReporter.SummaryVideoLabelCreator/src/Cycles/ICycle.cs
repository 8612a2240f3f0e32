/*
 * Contract for a cycle: a run of events of one type with good-event statistics and a total
 * duration. It is implemented by `Cycle`.
 */
using System.Collections.Generic;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles
{
    public interface ICycle
    {
        int NumberOfEvents { get; set; }
        EventType EventType { get; set; }
        List<IEvent> Events { get; set; }
        int NumberOfGoodEvents { get; set; }
        double PercentageOfGoodEvents { get; set; }
        /// <summary>
        /// Read-only because it is derived from `Events`, not stored.
        /// </summary>
        long CycleDuration { get; }
        /// <summary>
        /// `Cycle` implements this as a shallow copy.
        /// </summary>
        ICycle Clone();
    }
}
