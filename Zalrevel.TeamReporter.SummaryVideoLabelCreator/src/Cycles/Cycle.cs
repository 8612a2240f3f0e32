/*
 * A group of consecutive events of one `EventType`, with its own counts of events and good events
 * and a derived time span.
 */
using System.Collections.Generic;
using System.Linq;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles
{
    public class Cycle : ICycle
    {
        /// <summary>
        /// Stored on its own, so it is not kept in step with `Events.Count` by this class.
        /// </summary>
        public int NumberOfEvents { get; set; }
        public List<IEvent> Events { get; set; } = new List<IEvent>();
        public EventType EventType { get; set; }
        public int NumberOfGoodEvents { get; set; }
        public double PercentageOfGoodEvents { get; set; } = 0;
        /// <summary>
        /// Measures from the first event's start to the last event's end by list position, so the
        /// list must be in time order. For example, a first start of 1000 and a last event starting
        /// at 5000 lasting 500 gives 5500 − 1000 = 4500. A null list gives 0, while an empty list
        /// makes `Last()` throw.
        /// </summary>
        public long CycleDuration => Events == null ? 0 : Events.Last().EventStartTime + Events.Last().EventDuration - Events.First().EventStartTime;
        /// <summary>
        /// `MemberwiseClone` is shallow, so the clone shares the same `Events` list object as the
        /// original.
        /// </summary>
        public ICycle Clone() => (ICycle)MemberwiseClone();
    }
}
