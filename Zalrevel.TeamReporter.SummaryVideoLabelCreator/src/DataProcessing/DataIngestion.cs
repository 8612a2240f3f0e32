/*
 * Turns the manikin's raw compressions, ventilations, inactivities and shocks into the pieces a
 * summary video is labelled with. The event list from GetListOfEventsFromCprEvents feeds
 * GetCycles, whose cycles feed FindTransitionsFromCycles and GetPeriShockInformationList;
 * GetCompressionsInPeriodWindow summarises windows of compression events, and GetImprovementHint
 * works from a score alone. Each event is judged once against the limits of the shared
 * SummaryVideoConfiguration, and later steps only count or measure those judgements. Cycle
 * grouping follows list order, so it needs the sorted list, and the pause measurements take cycles
 * in time order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Model;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing
{
    /// <summary>
    /// Singleton that merges the raw manikin data into one timeline and splits it into cycles,
    /// transitions and windows. Times are milliseconds; an inactivity keeps its duration in
    /// seconds as the manikin reports it.
    /// </summary>
    public class DataIngestion : SingletonWithInterface<DataIngestion, IDataIngestion>, IDataIngestion
    {
        /// <summary>
        /// All events ordered by start time; on equal starts compressions come first, then
        /// ventilations, inactivities and shocks.
        /// </summary>
        public IEnumerable<IEvent> GetListOfEventsFromCprEvents(IEnumerable<ICompressionEvent> compressionEvents = null, IEnumerable<IVentilationEvent> ventilationEvents = null,
                                                                IEnumerable<ICompressionInactivity> compressionInactivityEvents = null, IEnumerable<IShockDeliveredEvent> shockDeliveredEvents = null)
        {
            // The limits come from the shared configuration instance and are read on each call, so
            // changing it changes how later lists are judged.
            var configuration = Singleton<SummaryVideoConfiguration>.Default;
            var events = new List<IEvent>();
            // A null collection counts as empty, so callers may pass only the kinds they have.
            foreach (var compression in compressionEvents ?? Enumerable.Empty<ICompressionEvent>())
            {
                // Every limit test is strict: with depth limits 50 and 60, depths of exactly 50 or
                // 60 pass, and with rate limits 100 and 120 a rate of 121 is HighRate.
                var cprEvent = new Event
                {
                    EventType = EventType.Compression,
                    EventStartTime = compression.StartTime,
                    EventDuration = compression.TimeToStop,
                    EventEndTime = compression.StartTime + compression.TimeToStop,
                    MaxOfEventWave = compression.MaxCompressionDepth,
                    MinOfEventWave = compression.ReleaseDepth,
                    Rate = compression.CompressionRate,
                    IncompleteRelease = compression.IncompleteRelease,
                    // Hand position code 0 is the correct position.
                    GoodHandPosition = compression.HandPosition == 0,
                    TooMuchWaveValue = compression.MaxCompressionDepth > configuration.CompressionDepthUpperLimit,
                    TooShallowWaveValue = compression.MaxCompressionDepth < configuration.CompressionDepthLowerLimit,
                    HighRate = compression.CompressionRate > configuration.CompressionRateUpperLimit,
                    LowRate = compression.CompressionRate < configuration.CompressionRateLowerLimit
                };
                // A compression is good only if all six checks pass; depth 55, rate 110, full
                // release and hand code 0 is good, while the same at rate 125 is not.
                cprEvent.GoodEvent = !cprEvent.IncompleteRelease && cprEvent.GoodHandPosition && !cprEvent.TooMuchWaveValue && !cprEvent.TooShallowWaveValue && !cprEvent.HighRate && !cprEvent.LowRate;
                events.Add(cprEvent);
            }

            foreach (var ventilation in ventilationEvents ?? Enumerable.Empty<IVentilationEvent>())
            {
                // Ventilations set no MinOfEventWave, IncompleteRelease or hand position, so those
                // keep their defaults of 0 and false.
                var cprEvent = new Event
                {
                    EventType = EventType.Ventilation,
                    EventStartTime = ventilation.StartTime,
                    EventDuration = ventilation.InflationTime,
                    EventEndTime = ventilation.StartTime + ventilation.InflationTime,
                    MaxOfEventWave = ventilation.PeakVolume,
                    Rate = ventilation.VentilationRate,
                    TooMuchWaveValue = ventilation.PeakVolume > configuration.VentilationVolumeUpperLimit,
                    TooShallowWaveValue = ventilation.PeakVolume < configuration.VentilationVolumeLowerLimit
                };
                // Only the peak volume decides; the ventilation rate is stored but not judged.
                cprEvent.GoodEvent = !cprEvent.TooMuchWaveValue && !cprEvent.TooShallowWaveValue;
                events.Add(cprEvent);
            }

            foreach (var inactivity in compressionInactivityEvents ?? Enumerable.Empty<ICompressionInactivity>())
            {
                // Start 10000 with 3 s of inactivity ends at 13000, while EventDuration stays 3.
                events.Add(new Event
                {
                    EventType = EventType.Inactivity,
                    EventStartTime = inactivity.StartTime,
                    EventDuration = inactivity.InactivityDuration,
                    EventEndTime = inactivity.StartTime + inactivity.InactivityDuration * 1000
                });
            }

            foreach (var shock in shockDeliveredEvents ?? Enumerable.Empty<IShockDeliveredEvent>())
            {
                // A shock is an instant: it ends where it starts and has no duration.
                events.Add(new Event {EventType = EventType.ShockDelivered, EventStartTime = shock.StartTime, EventEndTime = shock.StartTime});
            }

            // OrderBy is a stable sort, so events with equal starts keep the order they were added
            // in, and that gives the tie order named above.
            return events.OrderBy(e => e.EventStartTime).ToList();
        }

        /// <summary>
        /// Groups runs of consecutive events of one type into cycles. EventType.None returns the
        /// cycles of every type, any other type only the cycles of that type.
        /// </summary>
        public IEnumerable<ICycle> GetCycles(IEnumerable<IEvent> cprEventList, EventType eventType = EventType.None)
        {
            var cycles = new List<ICycle>();
            Cycle currentCycle = null;
            foreach (var cprEvent in cprEventList)
            {
                // A new cycle opens whenever the type changes, so the types C C V V C give three
                // cycles of 2, 2 and 1 events.
                if (currentCycle == null || currentCycle.EventType != cprEvent.EventType)
                {
                    currentCycle = new Cycle {EventType = cprEvent.EventType};
                    cycles.Add(currentCycle);
                }

                currentCycle.Events.Add(cprEvent);
                currentCycle.NumberOfEvents++;
                if (cprEvent.GoodEvent)
                {
                    currentCycle.NumberOfGoodEvents++;
                }

                // Recomputed after every event so the value stays current; NumberOfEvents is at
                // least 1 here, and 3 good of 4 give 75.
                currentCycle.PercentageOfGoodEvents = currentCycle.NumberOfGoodEvents * 100.0 / currentCycle.NumberOfEvents;
            }

            // Filtering happens after grouping, so two compression runs split by a ventilation
            // stay two cycles and end up adjacent in the result.
            return eventType == EventType.None ? cycles : cycles.Where(c => c.EventType == eventType).ToList();
        }

        /// <summary>
        /// One hint for each score reduction above 0, largest first; Good with the total score
        /// when nothing was taken off. Hints whose Description names no IScore property are not
        /// given.
        /// </summary>
        public IEnumerable<KeyValuePair<HintType, double>> GetImprovementHint(IScore score)
        {
            var hints = new List<KeyValuePair<HintType, double>>();
            foreach (HintType hintType in Enum.GetValues(typeof(HintType)))
            {
                // Each HintType member needs a Description attribute, or First throws; the
                // description is then looked up as a property name on IScore.
                var description = typeof(HintType).GetField(hintType.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().First().Description;
                var property = typeof(IScore).GetProperty(description);
                // Good is left out here because it serves only as the fallback below.
                if (hintType == HintType.Good || property == null)
                {
                    continue;
                }

                var reduction = Convert.ToDouble(property.GetValue(score));
                if (reduction > 0)
                {
                    hints.Add(new KeyValuePair<HintType, double>(hintType, reduction));
                }
            }

            // Reached when every reduction is 0 or below, or no hint maps to a property.
            if (!hints.Any())
            {
                hints.Add(new KeyValuePair<HintType, double>(HintType.Good, score.TotalScore));
            }

            // The descending sort is stable, so equal reductions keep the enum's order.
            return hints.OrderByDescending(h => h.Value).ToList();
        }

        /// <summary>
        /// The pause between each two neighbouring cycles runs from the end of the first cycle's
        /// last event to the start of the next cycle. A shock cycle is never an end of a pause:
        /// it is the inner cycle of the pause between its neighbours (C-S-C and the like). A
        /// ventilation cycle between compressions, or the reverse, also gives a C-V-C or V-C-V
        /// pause over the whole span, besides its two ordinary pauses.
        /// </summary>
        public List<ITransition> FindTransitionsFromCycles(List<ICycle> cycles)
        {
            var transitions = new List<ITransition>();
            // Walks each neighbouring pair; fewer than two cycles give no transitions.
            for (var i = 0; i + 1 < cycles.Count; i++)
            {
                var previous = cycles[i];
                var next = cycles[i + 1];
                // Null for the last pair, so a shock cycle at the end, or a three-cycle pattern
                // cut short, adds nothing.
                var afterNext = i + 2 < cycles.Count ? cycles[i + 2] : null;
                // For C S C, the first pair gives one CompressionShockCompression pause from the
                // first C's end to the second C's start, with the shock cycle inside; at the
                // second pair the shock is previous and is skipped below.
                if (next.EventType == EventType.ShockDelivered)
                {
                    if (previous.EventType != EventType.ShockDelivered && afterNext != null)
                    {
                        transitions.Add(CreateTransition(GetShockTransitionType(previous.EventType, afterNext.EventType), previous, next, afterNext));
                    }

                    continue;
                }

                // The pause after a shock belongs to the shock transition above.
                if (previous.EventType == EventType.ShockDelivered)
                {
                    continue;
                }

                // Pairs with an inactivity cycle are Unknown; compression to compression arises
                // when adjacent cycles share a type, as in a list GetCycles filtered to one type.
                var transitionType = previous.EventType == EventType.Compression && next.EventType == EventType.Ventilation ? TransitionType.CompressionVentilation
                                   : previous.EventType == EventType.Ventilation && next.EventType == EventType.Compression ? TransitionType.VentilationCompression
                                   : previous.EventType == EventType.Compression && next.EventType == EventType.Compression ? TransitionType.CompressionToCompression
                                   : TransitionType.Unknown;
                // When next is a ventilation cycle it is the inner cycle, otherwise previous is,
                // so for C-V and V-C the inner cycle is the ventilation one.
                transitions.Add(CreateTransition(transitionType, previous, next.EventType == EventType.Ventilation ? next : previous, next));

                // Take C ending at 30000, V from 32000 to 36000 and C starting at 38000. The pair
                // C-V gives a 2000 ms pause from 30000, and this check adds C-V-C from 30000
                // lasting 8000. The next pair, V-C, gives 2000 ms from 36000, plus V-C-V only if
                // another ventilation cycle follows.
                if (afterNext != null && afterNext.EventType == previous.EventType)
                {
                    if (transitionType == TransitionType.CompressionVentilation)
                    {
                        transitions.Add(CreateTransition(TransitionType.CompressionVentilationCompression, previous, next, afterNext));
                    }
                    else if (transitionType == TransitionType.VentilationCompression)
                    {
                        transitions.Add(CreateTransition(TransitionType.VentilationCompressionVentilation, previous, next, afterNext));
                    }
                }
            }

            return transitions;
        }

        /// <summary>
        /// Consecutive windows of period compressions, moved on by one compression each; fewer
        /// compressions than the period give one window of them all.
        /// </summary>
        public IEnumerable<PeriodWindowEvent> GetCompressionsInPeriodWindow(IEnumerable<IEvent> source, int period)
        {
            var configuration = Singleton<SummaryVideoConfiguration>.Default;
            // Materialised once so the source is enumerated a single time and GetRange can slice
            // it.
            var events = source.ToList();
            var windows = new List<PeriodWindowEvent>();
            // A period of 0 or less is treated as 1, and one above the count as the count. So 12
            // events with period 10 give windows starting at 0, 1 and 2, and no events give no
            // windows.
            var windowSize = Math.Min(Math.Max(period, 1), events.Count);
            for (var i = 0; windowSize > 0 && i + windowSize <= events.Count; i++)
            {
                var window = events.GetRange(i, windowSize);
                var first = window.First();
                var last = window.Last();
                // The mean of the integer rates is rounded to even, so a mean of 110.5 becomes
                // 110.
                var rate = (int)Math.Round(window.Average(e => e.Rate));
                // The window is always typed Compression, and each count tests the flags set when
                // the events were built; with rate limits 100 and 120, a mean of 124 gives DifRate
                // 4 and 110 gives 0.
                windows.Add(new PeriodWindowEvent
                {
                    EventType = EventType.Compression,
                    EventStartTime = first.EventStartTime,
                    EventDuration = last.EventEndTime - first.EventStartTime,
                    EventMeanTime = (first.EventStartTime + last.EventEndTime) / 2,
                    MaxOfEventWave = window.Max(e => e.MaxOfEventWave),
                    MinOfEventWave = window.Min(e => e.MinOfEventWave),
                    Rate = rate,
                    // How far the mean rate lies outside the target band.
                    DifRate = rate < configuration.CompressionRateLowerLimit ? configuration.CompressionRateLowerLimit - rate
                            : rate > configuration.CompressionRateUpperLimit ? rate - configuration.CompressionRateUpperLimit : 0,
                    NumberOfTooHighRate = window.Count(e => e.HighRate),
                    NumberOfTooLowRate = window.Count(e => e.LowRate),
                    NumberOfIncompleteRelease = window.Count(e => e.IncompleteRelease),
                    NumberOfBadHandPosition = window.Count(e => !e.GoodHandPosition),
                    TooDeepCount = window.Count(e => e.TooMuchWaveValue),
                    TooShallowCount = window.Count(e => e.TooShallowWaveValue),
                    NumberOfGoodEvents = window.Count(e => e.GoodEvent)
                });
            }

            return windows;
        }

        /// <summary>
        /// One entry for each shock that has a cycle on both sides: pre runs from the end of the
        /// cycle before to the shock, post from the shock to the start of the cycle after.
        /// </summary>
        public List<PeriShockEventInfo> GetPeriShockInformationList(List<ICycle> cycles)
        {
            var shocks = new List<PeriShockEventInfo>();
            // Only inner cycles are examined, so a shock cycle first or last in the list gets no
            // entry.
            for (var i = 1; i + 1 < cycles.Count; i++)
            {
                if (cycles[i].EventType != EventType.ShockDelivered)
                {
                    continue;
                }

                // Cycles from GetCycles hold at least one event each, as Last and First here
                // require.
                var previousEnd = cycles[i - 1].Events.Last().EventEndTime;
                var nextStart = cycles[i + 1].Events.First().EventStartTime;
                foreach (var shock in cycles[i].Events)
                {
                    // A previous cycle ending at 60000, a shock at 64000 and a next cycle starting
                    // at 70000 give pre 4000, post 6000 and peri 10000; several shocks in one
                    // cycle each get the same two bounds.
                    var preShockPause = (int)(shock.EventStartTime - previousEnd);
                    var postShockPause = (int)(nextStart - shock.EventStartTime);
                    shocks.Add(new PeriShockEventInfo
                    {
                        ShockTime = (int)shock.EventStartTime, PreShockPause = preShockPause, PostShockPause = postShockPause, PeriShockPause = preShockPause + postShockPause
                    });
                }
            }

            return shocks;
        }

        private static ITransition CreateTransition(TransitionType transitionType, ICycle before, ICycle innerCycle, ICycle after)
        {
            // The pause runs from before's last end to after's first start; innerCycle only labels
            // it and takes no part in the times.
            var start = before.Events.Last().EventEndTime;
            return new Transition
            {
                TransitionType = transitionType, StartTransitionTimeStamp = start, TransitionDuration = after.Events.First().EventStartTime - start, InnerCycle = innerCycle
            };
        }

        /// <summary>
        /// Any side other than a compression or ventilation, such as an inactivity, gives Unknown.
        /// </summary>
        private static TransitionType GetShockTransitionType(EventType before, EventType after)
        {
            if (before == EventType.Compression)
            {
                return after == EventType.Compression ? TransitionType.CompressionShockCompression : after == EventType.Ventilation ? TransitionType.CompressionShockVentilation : TransitionType.Unknown;
            }

            if (before == EventType.Ventilation)
            {
                return after == EventType.Compression ? TransitionType.VentilationShockCompression : after == EventType.Ventilation ? TransitionType.VentilationShockVentilation : TransitionType.Unknown;
            }

            return TransitionType.Unknown;
        }
    }
}
