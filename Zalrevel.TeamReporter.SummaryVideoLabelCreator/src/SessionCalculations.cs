/*
 * Turns a CPR session's event stream into the values a summary video needs: centre times of the
 * best compression and ventilation cycles, pause transitions, peri-shock pause statistics,
 * performance levels and one improvement tip anchored at a time. Most public methods pass the
 * events to the DataIngestion singleton. Its GetCycles groups them into cycles, which are filtered
 * by EventType here, and its FindTransitionsFromCycles turns neighbouring cycles into transitions,
 * which are then sorted, merged or summed here. The class keeps no state, so its methods can be
 * called in any order. Thresholds and window sizes come from the SummaryVideoConfiguration
 * singleton. Failure is signalled by -1 for times and by null or an empty list for collections,
 * usually with a Trace entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Logging;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Message;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator
{
    /// <summary>
    /// Has no fields. Every result is computed from the arguments plus the DataIngestion and
    /// SummaryVideoConfiguration singletons, so one instance can serve all callers.
    /// </summary>
    public class SessionCalculations : SingletonWithInterface<SessionCalculations, ICalculations>, ICalculations
    {
        public long GetBestCompressionSet(IEnumerable<IEvent> events)
        {
            //receive in input a list of all events
            //sort it by the highest ratio of good/total compression events, take the first record and return the middle time of it.
            var bestCycle = GetCompressionCyclesOrderedByPctOfGoodEvents(events).FirstOrDefault();

            // A null cycle means GetCycles produced no compression cycle at all. The second test
            // rejects a top-ranked cycle that has no good events, so a session with only poor
            // compressions yields -1 rather than a time.
            if (bestCycle == null || bestCycle.NumberOfGoodEvents <= 0)
            {
                Logging.Logging.Trace(this, "Good Compressions were not Found", nameof(GetBestCompressionSet));
                return -1;
            }

            // For example, a best cycle whose first event starts at 10000 and whose last event
            // starts at 14000 with duration 600 gives (10000 + 14600) / 2 = 12300.
            return GetCenteredTimeOfEvent(bestCycle.Events);
        }


        public List<long> GetListOfBestCompressionSet(IEnumerable<IEvent> events, int maxNumberOfSets)
        {
            //receive in input a list of all events
            //sort it by the highest ratio of good/total compression events, take up to maxNumberOfSets records and return the middle time of each.
            var compressionSet = GetCompressionCyclesOrderedByPctOfGoodEvents(events);
            // The index counts every cycle, but only the first maxNumberOfSets are added. A
            // maxNumberOfSets of zero or less adds nothing and leads to the null return below.
            // Unlike GetBestCompressionSet, cycles with no good events are not skipped here.
            var index = 0;
            var list = new List<long>();
            foreach (var iCycle in compressionSet)
            {
                if (index < maxNumberOfSets)
                {
                    // The centres keep the ranking order. With five cycles ranked 90%, 80%, 80%,
                    // 50% and 0% and a maximum of 3, the centres of the first three are returned.
                    // The two 80% cycles keep their GetCycles order, because OrderByDescending is
                    // stable.
                    list.Add(GetCenteredTimeOfEvent(iCycle.Events));
                }

                index++;
            }

            if (list.Any())
            {
                return list;
            }

            Logging.Logging.Trace(this, "Good Compressions were not Found", nameof(GetListOfBestCompressionSet));
            // The caller gets null, not an empty list, when no compression cycle exists.
            return null;
        }

        public List<ITransition> GetOrderedPausesOfType(IEnumerable<IEvent> events, TransitionType transitionType = TransitionType.CompressionVentilationCompression)
        {
            // Empty input returns null, but an input that yields no transitions returns an empty
            // list. Callers must handle both.
            var itemsList = events.ToList();
            if (!itemsList.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetOrderedPausesOfType));
                return null;
            }

            // Inactivity and None cycles are dropped, so transitions are looked for only between
            // active cycles. The pause itself is represented by the transition and not by an
            // inactivity cycle.
            var cyclesOfList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(itemsList).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None).ToList();
            var transitions = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.FindTransitionsFromCycles(cyclesOfList);
            if (!transitions.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetOrderedPausesOfType));
                return new List<ITransition>();
            }

            // Ordering is ascending, so the transition whose inner cycle has the lowest
            // PercentageOfGoodEvents comes first, and on a tie the shorter transition comes first.
            // This is the reverse of GetBestVentilationTransitions, which puts the highest
            // percentage first.
            var returnResults = transitions.Where(t => t.TransitionType == transitionType).OrderBy(t => t.InnerCycle.PercentageOfGoodEvents).ThenBy(t => t.TransitionDuration);
            return returnResults.ToList();
        }


        public List<ITransition> GetAllPauses(IEnumerable<IEvent> events, bool addLastPauses = false)
        {
            var itemsList = events.ToList();
            // This is computed before the empty check. LastOrDefault with ?. makes it false on an
            // empty list instead of throwing. It only decides whether a trailing synthetic pause
            // is added in the early-return branches.
            var addLastPauseBasedInLastInactivity = addLastPauses && itemsList.LastOrDefault()?.EventType == EventType.Inactivity;
            if (!itemsList.Any())
            {
                Logging.Logging.Trace(this, "There are no events, are you sure you had input Ventilations and Compressions?", nameof(GetAllPauses));
                return new List<ITransition>();
            }

            var cyclesOfList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(itemsList).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None).ToList();
            // The final input event becomes the inner event of any synthetic trailing pause built
            // below. The list is already known to be non-empty, so Last cannot throw.
            var lastEvent = events.Last();
            // With zero or one active cycle no transition can exist between cycles. If the input
            // ends with an inactivity, the only pause returned is built from that event. For
            // example, an inactivity starting at 120000 with EventDuration 4 gives
            // StartTransitionTimeStamp 120000 and TransitionDuration 4000.
            if (cyclesOfList.Count <= 1)
            {
                Logging.Logging.Trace(this, "There are no transitions therefore no Pauses, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetAllPauses));
                if (addLastPauseBasedInLastInactivity)
                {
                    var transitionsList = new List<ITransition>();
                    AddLastCompressionInactivity(lastEvent, lastEvent.EventStartTime, lastEvent.EventDuration * 1000, transitionsList);
                    return transitionsList;
                }

                return new List<ITransition>();
            }

            // First pass: transitions between all active cycles, ventilations included.
            var transitions = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.FindTransitionsFromCycles(cyclesOfList);
            // Second pass over the same events, this time also without ventilation cycles.
            // Compressions on both sides of a shock then become neighbours even when ventilations
            // were given between them.
            var cycleFindingTransitions = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(itemsList).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None && c.EventType != EventType.Ventilation).ToList();
            // Only CompressionShockCompression results of the second pass are kept. A null result
            // from FindTransitionsFromCycles becomes an empty list, so the merge below always has
            // a list to add to.
            var tempTransitions =
                SingletonWithInterface<DataIngestion, IDataIngestion>.Default
                                                        .FindTransitionsFromCycles(cycleFindingTransitions)?.Where(t => t.TransitionType == TransitionType.CompressionShockCompression).ToList()
             ?? new List<ITransition>();
            // This is the same list object as tempTransitions, not a copy, so the Add below grows
            // the shock list in place.
            var cleanTransitions = tempTransitions;
            //we add the transitions that are Compression->Shock->Ventilation->Compression and it should be added to the Compression-Shock-Compression(Because Cpr is Already registered) 
            foreach (var tempTransitionItem in transitions.Where(t => cleanTransitions.All(transition => transition.StartTransitionTimeStamp != t.StartTransitionTimeStamp)))
            {
                // The All check runs again for each candidate after earlier Adds. A first-pass
                // transition is therefore skipped when its start timestamp matches either a shock
                // transition or a first-pass transition already added. Only the first transition
                // per start time survives.
                cleanTransitions.Add(tempTransitionItem);
            }

            if (!cleanTransitions.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetAllPauses));
                if (addLastPauseBasedInLastInactivity)
                {
                    var transitionsList = new List<ITransition>();
                    AddLastCompressionInactivity(lastEvent, lastEvent.EventStartTime, lastEvent.EventDuration * 1000, transitionsList);
                    return transitionsList;
                }

                return new List<ITransition>();
            }

            // Only these five transition types are reported. Any other type, such as
            // CompressionVentilationCompression, is dropped. The result is sorted by start time,
            // so pauses appear in session order.
            var returnResults = cleanTransitions.Where(t => t.TransitionType == TransitionType.CompressionVentilation ||
                                                            t.TransitionType == TransitionType.VentilationCompression ||
                                                            t.TransitionType == TransitionType.Unknown ||
                                                            t.TransitionType == TransitionType.CompressionToCompression ||
                                                            t.TransitionType == TransitionType.CompressionShockCompression).OrderBy(t => t.StartTransitionTimeStamp)
                                                 .ToList();
            // The trailing pause is tied to the last inactivity anywhere in the input, which need
            // not be the final event. The transition starting at that inactivity is removed so
            // that the synthetic pause can replace it, and only the first such match is removed.
            if (addLastPauses)
            {
                var lastInactivity = events.LastOrDefault(x => x.EventType == EventType.Inactivity);
                if (lastInactivity != null)
                {
                    var transitionToBeRemoved = returnResults != null ? returnResults.FirstOrDefault(e => e.StartTransitionTimeStamp == lastInactivity.EventStartTime) : null;
                    if (transitionToBeRemoved != null)
                    {
                        returnResults.Remove(transitionToBeRemoved);
                    }

                    if (lastEvent.EventType == EventType.Compression)
                    {
                        // When the session ends on a compression, the pause is added with the
                        // default CompressionVentilation type and carries the last compression as
                        // its inner event.
                        AddLastCompressionInactivity(lastEvent, lastInactivity.EventStartTime, lastInactivity.EventDuration * 1000, returnResults);
                    }
                    else if (lastEvent.EventType == EventType.ShockDelivered || lastEvent.EventType == EventType.Ventilation)
                    {
                        // The inactivity's EventDuration is multiplied by 1000 to compare it with
                        // start times. The bounds are strict: an inactivity at 60000 lasting 5
                        // covers 60000 to 65000, so a shock at 62000 qualifies and one at 65000
                        // does not.
                        if (lastEvent.EventStartTime > lastInactivity.EventStartTime && lastEvent.EventStartTime < lastInactivity.EventStartTime + lastInactivity.EventDuration * 1000)
                        {
                            // A shock becomes a CompressionShockCompression pause, and a
                            // ventilation becomes a CompressionVentilation pause.
                            var transitionType = lastEvent.EventType == EventType.ShockDelivered ? TransitionType.CompressionShockCompression : TransitionType.CompressionVentilation;
                            AddLastCompressionInactivity(lastEvent, lastInactivity.EventStartTime, lastInactivity.EventDuration * 1000, returnResults, transitionType);
                        }
                    }
                }
            }

            // The synthetic pause is appended after the sort, so it is always last in the list,
            // whatever its start time.
            return returnResults.ToList();
        }


        /// <summary>
        /// Builds a transition by hand rather than through FindTransitionsFromCycles. Its
        /// InnerCycle is marked Inactivity but holds whatever event is passed in (a compression,
        /// shock, ventilation or the inactivity itself), with NumberOfEvents 1 and the other cycle
        /// fields left at their defaults. The duration is stored exactly as given, so callers must
        /// scale it first.
        /// </summary>
        private void AddLastCompressionInactivity(IEvent innerEvent, long inactivityStartTime, long inactivityDuration, List<ITransition> transitionsOfType, TransitionType transitionType = TransitionType.CompressionVentilation)
        {
            transitionsOfType.Add(new Transition
            {
                InnerCycle = new Cycle
                {
                    EventType = EventType.Inactivity,
                    Events = new List<IEvent>
                    {
                        innerEvent
                    },
                    NumberOfEvents = 1
                },
                TransitionType = transitionType,
                StartTransitionTimeStamp = inactivityStartTime,
                TransitionDuration = inactivityDuration
            });
        }


        public double GetTotalTimeOfVentilationPauses(IEnumerable<IEvent> eventList)
        {
            // The ordering from GetBestVentilationTransitions does not matter for a sum. Only the
            // selection of transitions into or out of ventilations does.
            var totalTransitions = GetBestVentilationTransitions(eventList)?.ToList();
            // The sentinel is -1 as a double. Null (too few cycles) and an empty list (no
            // ventilation transitions) both give it.
            return totalTransitions != null && totalTransitions.Any() ? totalTransitions.Sum(t => t.TransitionDuration) : -1;
        }

        public double GetAverageVentilationPauses(IEnumerable<IEvent> eventList)
        {
            var totalTransitions = GetBestVentilationTransitions(eventList)?.ToList();

            //if the list of transitions is empty, means that no transitions were found, therefore, we don't have an average duration, 
            if (totalTransitions == null || !totalTransitions.Any())
            {
                return -1.0;
            }

            //the division by the length of the list is done internally by the Average function.
            return totalTransitions.Average(t => t.TransitionDuration);
        }


        public List<long> GetListOfBestVentilationSet(IEnumerable<IEvent> events, int maxNumberOfSets)
        {
            //receive in input a list of all events
            //sort it by the highest ratio of good/total ventilation events, take up to maxNumberOfSets records and return the middle time of each.
            var bestTransitions = GetVentilationCyclesOrderedByPctOfGoodEvents(events).ToList();
            var list = new List<long>();
            // Same take-up-to-maxNumberOfSets loop as the compression version. A maximum of zero
            // or less, or no ventilation cycle, ends in the null return.
            var index = 0;
            foreach (var iCycle in bestTransitions)
            {
                if (index < maxNumberOfSets)
                {
                    list.Add(GetCenteredTimeOfEvent(iCycle.Events));
                }

                index++;
            }

            if (list.Any())
            {
                return list;
            }

            Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetListOfBestVentilationSet));
            return null;
        }

        public long GetBestVentilationTransition(IEnumerable<IEvent> events)
        {
            // Events are materialised once so that the emptiness check and
            // GetBestVentilationTransitions use the same list.
            var itemsList = events.ToList();
            if (!itemsList.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetBestVentilationTransition));
                return -1;
            }

            var orderedTransitions = GetBestVentilationTransitions(itemsList);
            // The first transition has the best inner cycle and, on a tie, the shortest duration.
            // A null list (fewer than two active cycles) and an empty list both leave
            // bestTransition null.
            var bestTransition = orderedTransitions?.FirstOrDefault();
            if (bestTransition != null)
            {
                Logging.Logging.Trace(this,
                                                 "BestTransition: " + $"{bestTransition.TransitionType}" + " Start at: " +
                                                 $"{Utils.ConvertToReadableTime(bestTransition.StartTransitionTimeStamp)}" + " Duration:" + $"{bestTransition.TransitionDuration}",
                                                 nameof(GetBestVentilationTransition));
                // Returns the transition's midpoint using integer division. For example, a start
                // of 30000 and a duration of 5001 gives 30000 + 2500 = 32500.
                var centeredBestTransition = bestTransition.StartTransitionTimeStamp + bestTransition.TransitionDuration / 2;
                return centeredBestTransition;
            }

            Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetBestVentilationTransition));
            return -1;
        }


        public List<PeriShockEventInfo> GetPeriShockEventInfo(IEnumerable<IEvent> events)
        {
            List<ICycle> cyclesOfList;
            // Empty input, or fewer than two non-ventilation active cycles, gives null. Otherwise
            // DataIngestion builds one entry per shock from those cycles.
            if (!GetShockCycles(events, out cyclesOfList))
            {
                return null;
            }

            return SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetPeriShockInformationList(cyclesOfList);
        }


        public TotalAndAveragedTimeOfPeriShockInfo GetAveragedPeriShockInformation(IEnumerable<IEvent> events)
        {
            List<ICycle> cyclesOfList;
            // When there are too few cycles, an empty info object is returned, but when cycles
            // exist and no shock info comes back the result is null. Callers must handle both.
            if (!GetShockCycles(events, out cyclesOfList))
            {
                return new TotalAndAveragedTimeOfPeriShockInfo();
            }

            var shockEvents = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetPeriShockInformationList(cyclesOfList);
            if (!shockEvents.Any())
            {
                return null;
            }

            // Each average is cast to int, which truncates. Pauses of 3 and 4 average 3.5 and are
            // stored as 3. The sums are not rounded.
            return new TotalAndAveragedTimeOfPeriShockInfo
            {
                AveragedPeriShockPause = (int)shockEvents.Average(s => s.PeriShockPause),
                AveragedPostShockPause = (int)shockEvents.Average(s => s.PostShockPause),
                AveragedPreShockPause = (int)shockEvents.Average(s => s.PreShockPause),
                SumTimeOfPeriShockPause = shockEvents.Sum(t => t.PeriShockPause),
                SumTimeOfPostShockPause = shockEvents.Sum(t => t.PostShockPause),
                SumTimeOfPreShockPause = shockEvents.Sum(t => t.PreShockPause)
            };
        }

        /// <summary>
        /// Try-pattern helper shared by both peri-shock methods. On false the out list is null. On
        /// true it holds at least two cycles with Inactivity, None and Ventilation removed, the
        /// minimum needed for a transition between cycles.
        /// </summary>
        private bool GetShockCycles(IEnumerable<IEvent> events, out List<ICycle> listOfCycles)
        {
            var list = events.ToList();
            if (!list.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetShockCycles));
                listOfCycles = null;
                return false;
            }

            listOfCycles = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(list).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None && c.EventType != EventType.Ventilation).ToList();
            if (listOfCycles.Count <= 1)
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetShockCycles));
                listOfCycles = null;
                return false;
            }

            return true;
        }

        public List<ITransition> GetShockTransitions(IEnumerable<IEvent> events, bool includeLastIncativity = false)
        {
            // Every failure path in this method returns null, never an empty list.
            var list = events.ToList();
            if (!list.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetShockTransitions));
                return null;
            }

            // Ventilation cycles are dropped, so compressions on either side of a shock are
            // neighbours and the shock shows up as a CompressionShockCompression transition.
            var cyclesOfList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(list).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None && c.EventType != EventType.Ventilation).ToList();
            if (cyclesOfList.Count <= 1)
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetShockTransitions));
                return null;
            }

            if (!cyclesOfList.Any())
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Compressions? Return Transition will be Null", nameof(GetShockTransitions));
                return null;
            }

            // Only shock transitions are kept.
            var transitions = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.FindTransitionsFromCycles(cyclesOfList).Where(t => t.TransitionType == TransitionType.CompressionShockCompression).ToList();
            if (transitions.Any())
            {
                // The trailing shock pause is considered only when at least one real shock
                // transition already exists. Otherwise the method returns null before reaching
                // this point.
                if (includeLastIncativity)
                {
                    var lastEvent = list.Last();

                    if (lastEvent.EventType == EventType.ShockDelivered)
                    {
                        // This is the last inactivity anywhere in the input, not necessarily the
                        // event just before the shock.
                        var precedingEvent = list.LastOrDefault(x => x.EventType == EventType.Inactivity);

                        if (lastEvent.EventType == EventType.ShockDelivered || lastEvent.EventType == EventType.Ventilation)
                        {
                            // The same strict window test as in GetAllPauses: the shock must start
                            // after the inactivity starts and before its start plus EventDuration
                            // times 1000.
                            if (precedingEvent != null && lastEvent.EventStartTime > precedingEvent.EventStartTime && lastEvent.EventStartTime < precedingEvent.EventStartTime + precedingEvent.EventDuration * 1000)
                            {
                                AddLastCompressionInactivity(lastEvent, precedingEvent.EventStartTime, precedingEvent.EventDuration * 1000, transitions, TransitionType.CompressionShockCompression);
                            }
                        }
                    }
                }

                // The synthetic pause is added before sorting, so it takes its place by duration
                // among the real ones. The shortest shock pause comes first.
                return transitions.OrderBy(t => t.TransitionDuration).ToList();
            }

            Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetShockTransitions));
            return null;
        }

        /// <summary>
        /// Logs every hint from the score and builds a tip from the hint at defaultIndex. The index
        /// must be within the hint list; a missing event collection counts as empty.
        /// </summary>
        public IImprovementTip TipForImprovement(IScore score,
                                                 IEnumerable<ICompressionEvent> compressionEvents = null, IEnumerable<IVentilationEvent> ventilationEvents = null,
                                                 IEnumerable<ICompressionInactivity> compressionInactivityEvents = null, int defaultIndex = 0)
        {
            if (score == null)
            {
                Logging.Logging.Trace(this, "Score as input can not be null, return Tip for Improvement Message is Null ", nameof(TipForImprovement));
                return null;
            }

            // Each hint pairs a HintType with a double value, and the order of the list comes from
            // DataIngestion. With the default index 0, the first hint drives the tip. An empty
            // hint list makes the indexer below throw.
            var improvementHint = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetImprovementHint(score).ToList();
            var stringBuilder = new StringBuilder();
            // Every hint is logged, not just the chosen one. Each appears as Key->Value on its own
            // line, with a blank line between hints.
            foreach (var hint in improvementHint)
            {
                stringBuilder.AppendLine();
                stringBuilder.Append($"{hint.Key}" + "->" + $"{hint.Value}");
                stringBuilder.AppendLine();
            }

            Logging.Logging.Trace(this, stringBuilder.ToString(), nameof(TipForImprovement));

            return GenerateImprovementTip(compressionEvents, ventilationEvents, compressionInactivityEvents, improvementHint[defaultIndex]);
        }

        /// <summary>
        /// Reports the higher of the hands-on-time level and the total-score level. PerformanceLevel
        /// values fall from Novice to Perfect, so the higher level is the lower value.
        /// </summary>
        public PerformanceLevel GetSessionPerformanceLevel(IScoreForMessageLevel scoreForMessageLevel)
        {
            var iScorePerformanceLevelHandsOnTime = GetFlowFractionPerformanceLevel(scoreForMessageLevel);
            var iScorePerformanceLevelTotalScore = GetTotalScorePerformanceLevel(scoreForMessageLevel);
            // For example, a hands-on-time level of Expert and a total-score level of Intermediate
            // report Expert.
            var summaryPerformanceLevels = new Dictionary<PerformanceScoreType, ScorePerformanceLevel>
            {
                [PerformanceScoreType.HandsOnTime] = iScorePerformanceLevelHandsOnTime, [PerformanceScoreType.TotalScore] = iScorePerformanceLevelTotalScore
            };
            // OrderBy is stable, so on a tie the first entry is HandsOnTime. Both entries carry the
            // same level then, so the result does not change.
            return summaryPerformanceLevels.OrderBy(entry => entry.Value.PerformanceLevel).First().Value.PerformanceLevel;
        }

        private IEnumerable<ICycle> GetCompressionCyclesOrderedByPctOfGoodEvents(IEnumerable<IEvent> events)
        {
            // GetCycles output is materialised, reduced to compression cycles and sorted from
            // highest PercentageOfGoodEvents. The sort is stable, so equal percentages keep the
            // cycle order GetCycles produced.
            return SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(events).ToList().Where(c => c.EventType == EventType.Compression).ToList().OrderByDescending(c => c.PercentageOfGoodEvents).ToList();
        }

        private IEnumerable<ICycle> GetVentilationCyclesOrderedByPctOfGoodEvents(IEnumerable<IEvent> events)
        {
            // Same ranking as for compressions, applied to ventilation cycles.
            return SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(events).ToList().Where(c => c.EventType == EventType.Ventilation).ToList().OrderByDescending(c => c.PercentageOfGoodEvents).ToList();
        }

        private IEnumerable<ITransition> GetBestVentilationTransitions(IEnumerable<IEvent> eventList)
        {
            // Null or empty input returns null without logging. Fewer than two active cycles also
            // return null, but with a Trace entry.
            if (eventList == null || !eventList.Any())
            {
                return null;
            }

            var cyclesOfList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(eventList).Where(c => c.EventType != EventType.Inactivity && c.EventType != EventType.None).ToList();
            if (cyclesOfList.Count <= 1)
            {
                Logging.Logging.Trace(this, "There are no transitions, are you sure you had input Ventilations and Compressions? Return Transition will be Null", nameof(GetBestVentilationTransitions));
                return null;
            }

            // Only transitions into or out of a ventilation are kept. The highest inner-cycle
            // percentage comes first and, on a tie, the shortest duration. The result can be an
            // empty list when no such transition exists.
            var orderedTransitions = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.FindTransitionsFromCycles(cyclesOfList).Where(t => t.TransitionType == TransitionType.VentilationCompression ||
                                                                                                                                          t.TransitionType == TransitionType.CompressionVentilation)
                                                                             .OrderByDescending(t => t.InnerCycle.PercentageOfGoodEvents).ThenBy(t => t.TransitionDuration).ToList();
            return orderedTransitions;
        }

        public ScorePerformanceLevel GetTotalScorePerformanceLevel(IScoreForMessageLevel scoreForMessageLevel)
        {
            var iScorePerformanceLevelHandsOnTime = new ScorePerformanceLevel {ScoreType = PerformanceScoreType.TotalScore};

            // Thresholds are checked from the top down. With illustrative thresholds of 90, 75 and
            // 50, a total score of 80 fails the Perfect test and passes the Expert range, giving
            // Expert. A score of 49.9 falls through to Novice. The upper bounds in the later
            // branches repeat what the earlier branches already excluded.
            if (scoreForMessageLevel.TotalScore >= Singleton<SummaryVideoConfiguration>.Default.PerfectTotalScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Perfect;
            }
            else if (scoreForMessageLevel.TotalScore >= Singleton<SummaryVideoConfiguration>.Default.ExpertTotalScoreThreshold &&
                     scoreForMessageLevel.TotalScore < Singleton<SummaryVideoConfiguration>.Default.PerfectTotalScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Expert;
            }
            else if (scoreForMessageLevel.TotalScore >= Singleton<SummaryVideoConfiguration>.Default.IntermediateTotalScoreThreshold &&
                     scoreForMessageLevel.TotalScore < Singleton<SummaryVideoConfiguration>.Default.ExpertTotalScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Intermediate;
            }
            else
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Novice;
            }

            return iScorePerformanceLevelHandsOnTime;
        }

        public ScorePerformanceLevel GetFlowFractionPerformanceLevel(IScoreForMessageLevel scoreForMessageLevel)
        {
            var iScorePerformanceLevelHandsOnTime = new ScorePerformanceLevel {ScoreType = PerformanceScoreType.HandsOnTime};

            // The same four-step ladder is applied to PercentageHandsOnTime using the
            // flow-fraction thresholds. A value exactly equal to a threshold gets the higher
            // level, because every lower bound uses >=.
            if (scoreForMessageLevel.PercentageHandsOnTime >= Singleton<SummaryVideoConfiguration>.Default.PerfectFlowFractionScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Perfect;
            }
            else if (scoreForMessageLevel.PercentageHandsOnTime >= Singleton<SummaryVideoConfiguration>.Default.ExpertFlowFractionScoreThreshold &&
                     scoreForMessageLevel.PercentageHandsOnTime < Singleton<SummaryVideoConfiguration>.Default.PerfectFlowFractionScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Expert;
            }
            else if (scoreForMessageLevel.PercentageHandsOnTime >= Singleton<SummaryVideoConfiguration>.Default.IntermediateFlowFractionScoreThreshold &&
                     scoreForMessageLevel.PercentageHandsOnTime < Singleton<SummaryVideoConfiguration>.Default.ExpertFlowFractionScoreThreshold)
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Intermediate;
            }
            else
            {
                iScorePerformanceLevelHandsOnTime.PerformanceLevel = PerformanceLevel.Novice;
            }

            return iScorePerformanceLevelHandsOnTime;
        }


        private ITransition GetLongestPause(IReadOnlyCollection<ICompressionInactivity> compressionInactivityEvents)
        {
            // The collection must not be null, because Any is called on it directly.
            // GenerateImprovementTip guarantees this by turning a null argument into an empty
            // list.
            if (!compressionInactivityEvents.Any())
            {
                return null;
            }

            // The longest inactivity wins. On equal durations the one first in input order wins,
            // because OrderByDescending is stable.
            var largestPause = compressionInactivityEvents.OrderByDescending(inactivityEvent => inactivityEvent.InactivityDuration).FirstOrDefault();
            if (largestPause == null)
            {
                return null;
            }

            // The result has no InnerCycle and type Unknown. InactivityDuration is multiplied by
            // 1000, so 7 becomes a TransitionDuration of 7000.
            return new Transition
            {
                StartTransitionTimeStamp = largestPause.StartTime, TransitionDuration = largestPause.InactivityDuration * 1000, TransitionType = TransitionType.Unknown
            };
        }


        private long GetEventTimeBasedInHint(HintType hintType, IEnumerable<IEvent> fullEventsList, IEnumerable<IEvent> compressionEvents, List<ICompressionInactivity> inactivities)
        {
            // Compression hints work on moving windows of compressions sized by
            // MovingAveragePeriodForCompressions. Each window exposes fault counts and an
            // EventMeanTime, and the window with the most of the fault named by the hint is
            // chosen.
            var compressions = compressionEvents.ToList();
            // With no compressions the window list stays null. Every compression-window hint then
            // breaks out of the switch and reaches the final -1.
            var allCompressionPeriods = compressions.Any() ? SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCompressionsInPeriodWindow(compressions, Singleton<SummaryVideoConfiguration>.Default.MovingAveragePeriodForCompressions) : null;
            var sessionEventsList = fullEventsList.ToList();
            if (!sessionEventsList.Any())
            {
                Logging.Logging.Trace(this, "The List of events is empty, An Hint could not be found ", nameof(GetEventTimeBasedInHint));
                return -1;
            }

            // Ventilation hints choose from these cycles. GetCycles is called a second time below
            // to collect compression cycles for the CompressionCycles hint.
            var cyclesList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(sessionEventsList).Where(c => c.EventType == EventType.Ventilation).ToList();
            var tempCompressionCyclesList = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetCycles(sessionEventsList).Where(c => c.EventType == EventType.Compression).ToList();
            switch (hintType)
            {
                case HintType.IncompleteRelease:
                {
                    if (allCompressionPeriods != null)
                    {
                        // Ties go to the earliest window in the list. The same rule holds for
                        // every window-based case below.
                        return allCompressionPeriods.OrderByDescending(c => c.NumberOfIncompleteRelease).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.CompressDeeper:
                {
                    if (allCompressionPeriods != null)
                    {
                        return allCompressionPeriods.OrderByDescending(c => c.TooShallowCount).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.CompressionTooDeep:
                {
                    if (allCompressionPeriods != null)
                    {
                        return allCompressionPeriods.OrderByDescending(c => c.TooDeepCount).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.FlowFraction:
                {
                    // Flow fraction is located by the longest inactivity rather than by a cycle.
                    // The tip time is that pause's start.
                    var longestInactivityEvent = GetLongestPause(inactivities);
                    if (longestInactivityEvent != null)
                    {
                        return longestInactivityEvent.StartTransitionTimeStamp;
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.FlowFraction}" + ", but Transitions were not found, are you sure you have Compressions and Ventilations?", nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.WrongHandPosition:
                {
                    if (allCompressionPeriods != null)
                    {
                        return allCompressionPeriods.OrderByDescending(c => c.NumberOfBadHandPosition).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.LowCompressionRate:
                {
                    if (allCompressionPeriods != null)
                    {
                        // Windows with the same count of too-slow compressions are ranked by the
                        // larger DifRate.
                        return allCompressionPeriods.OrderByDescending(c => c.NumberOfTooLowRate).ThenByDescending(c => c.DifRate).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.CompressionRateHigh:
                {
                    if (allCompressionPeriods != null)
                    {
                        return allCompressionPeriods.OrderByDescending(c => c.NumberOfTooHighRate).ThenByDescending(c => c.DifRate).ToList().First().EventMeanTime;
                    }

                    break;
                }
                case HintType.VentilationVolumeTooMuch:
                {
                    // Cycles are compared by their first event's MaxOfEventWave only, and later
                    // events in the cycle are ignored. The returned time is the centre of the
                    // chosen cycle, not of that first event.
                    var firstOrDefault = cyclesList.ToList().OrderByDescending(c => c.Events.FirstOrDefault()?.MaxOfEventWave).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.VentilationVolumeTooMuch}" + ", but Transitions were not found, are you sure you have Ventilation Data?", nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.VentilationVolumeTooLittle:
                {
                    // Same first-event comparison as above, but ascending, so the cycle with the
                    // smallest first-event MaxOfEventWave is chosen.
                    var firstOrDefault = cyclesList.ToList().OrderBy(c => c.Events.FirstOrDefault()?.MaxOfEventWave).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.VentilationVolumeTooLittle}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.VentilationRateHigh:
                {
                    // Uses the first event's Rate. The highest rate wins here, and the lowest wins
                    // in the VentilationRateLow case below.
                    var firstOrDefault = cyclesList.ToList().OrderByDescending(c => c.Events.FirstOrDefault()?.Rate).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.VentilationRateHigh}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.VentilationRateLow:
                {
                    var firstOrDefault = cyclesList.ToList().OrderBy(c => c.Events.FirstOrDefault()?.Rate).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.VentilationRateLow}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.SlowInflationTime:
                {
                    // Uses the first event's EventDuration. The longest inflation wins here, and
                    // the shortest wins in the FastInflationTime case below.
                    var firstOrDefault = cyclesList.ToList().OrderByDescending(c => c.Events.FirstOrDefault()?.EventDuration).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.SlowInflationTime}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.FastInflationTime:
                {
                    var firstOrDefault = cyclesList.ToList().OrderBy(c => c.Events.FirstOrDefault()?.EventDuration).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.FastInflationTime}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.VentilationCycles:
                {
                    // Chooses the ventilation cycle with the most events. On a tie the earliest
                    // cycle from GetCycles is chosen.
                    var firstOrDefault = cyclesList.ToList().OrderByDescending(cycle => cycle.NumberOfEvents).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.VentilationCycles}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.CompressionCycles:
                {
                    // Uses the compression cycles gathered above, not the ventilation cycles, and
                    // chooses the one with the most events.
                    var firstOrDefault = tempCompressionCyclesList.ToList().OrderByDescending(cycle => cycle.NumberOfEvents).FirstOrDefault();
                    if (firstOrDefault != null)
                    {
                        return GetCenteredTimeOfEvent(firstOrDefault.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.CompressionCycles}" + ", but Transitions were not found, are you sure you have you have Ventilation Data?",
                                          nameof(GetEventTimeBasedInHint));
                    return -1;
                }
                case HintType.PreVentsTooFewScoreReduction:
                case HintType.PreVentsTooManyScoreReduction: //the one time hints will return the very first event on the relevant Cycle.
                {
                    // Both pre-ventilation hints point at the ventilation cycle whose first event
                    // starts earliest.
                    var cycleWithEventPresent = cyclesList.OrderBy(cycle => cycle.Events.FirstOrDefault()?.EventStartTime).FirstOrDefault();
                    if (cycleWithEventPresent != null)
                    {
                        return GetCenteredTimeOfEvent(cycleWithEventPresent.Events);
                    }

                    Logging.Logging.Trace(this, $"The Hint is: {HintType.PreVentsTooManyScoreReduction}" + $", or {HintType.PreVentsTooFewScoreReduction}" +
                                                ", but Transitions were not found, are you sure you have you have Ventilation Data?", nameof(GetEventTimeBasedInHint));
                    return -1;
                }
            }

            // Reached by hint types with no case above, and by compression-window hints when there
            // were no compressions.
            Logging.Logging.Trace(this, "An Hint could not be found ", nameof(GetEventTimeBasedInHint));
            return -1;
        }

        /// <summary>
        /// The caller must pass a non-empty list in time order, because First and Last throw on an
        /// empty list. The last event's EventDuration is added as it is, with no factor of 1000.
        /// </summary>
        private static long GetCenteredTimeOfEvent(IEnumerable<IEvent> events)
        {
            var itemsList = events.ToList();
            var startTime = itemsList.First().EventStartTime;
            var endTime = itemsList.Last().EventStartTime + itemsList.Last().EventDuration;
            var relevantTime = startTime + endTime;
            // Integer division truncates: a start of 0 and an end of 5 give 2.
            return relevantTime / 2;
        }

        private IImprovementTip GenerateImprovementTip(IEnumerable<ICompressionEvent> compressionEvents, IEnumerable<IVentilationEvent> ventilationEvents, IEnumerable<ICompressionInactivity> compressionInactivityEvents,
                                                       KeyValuePair<HintType, double> improvementHint)
        {
            // The optional arguments from TipForImprovement may be null and then count as empty.
            var compressionEventsList = compressionEvents?.ToList() ?? new List<ICompressionEvent>();
            var ventilationEventsList = ventilationEvents?.ToList() ?? new List<IVentilationEvent>();
            var compressionInactivityEventsList = compressionInactivityEvents?.ToList() ?? new List<ICompressionInactivity>();
            var tempEvents = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetListOfEventsFromCprEvents(compressionEventsList).ToList();
            var filteredEvents = SingletonWithInterface<DataIngestion, IDataIngestion>.Default.GetListOfEventsFromCprEvents(compressionEventsList, ventilationEventsList, compressionInactivityEventsList).ToList();
            // This can be -1 when no matching event exists. That value is still logged and stored
            // in the tip's TimeStamp.
            var tipToImprove = GetEventTimeBasedInHint(improvementHint.Key, filteredEvents, tempEvents, compressionInactivityEventsList);
            Logging.Logging.Trace(this, "Improvement: " + $"{improvementHint.Key}" + " at " + $"{Utils.ConvertToReadableTime(tipToImprove)}", nameof(GenerateImprovementTip));
            // Tips for hints other than FlowFraction leave DurationOfHint at its default.
            if (improvementHint.Key != HintType.FlowFraction)
            {
                return new ImprovementTip {HintType = improvementHint.Key, HintValue = improvementHint.Value, TimeStamp = tipToImprove};
            }

            // Uses the same inactivity list as the call inside GetEventTimeBasedInHint, so the
            // same pause is found. TimeStamp is its start and DurationOfHint its length scaled by
            // 1000. With no inactivities these are -1 and 0.
            var longestInactivityEvent = GetLongestPause(compressionInactivityEventsList);
            return new ImprovementTip {HintType = improvementHint.Key, TimeStamp = tipToImprove, HintValue = improvementHint.Value, DurationOfHint = longestInactivityEvent?.TransitionDuration ?? 0};
        }
    }
}
