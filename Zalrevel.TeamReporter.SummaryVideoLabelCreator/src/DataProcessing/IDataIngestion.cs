/*
 * Declares the ingestion steps that build the event model. Raw compression, ventilation,
 * inactivity and shock records become one `IEvent` sequence. That sequence is grouped into
 * `ICycle` objects. The cycle list then feeds both transition finding and peri-shock summaries, so
 * the cycle step must run before those two. Score-based hints and period-window compression
 * summaries are offered alongside.
 */
using System.Collections.Generic;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Event;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Hints;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Model;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.DataProcessing
{
    public interface IDataIngestion
    {
        /// <summary>
        /// Each source defaults to null, so any combination of streams can be merged.
        /// </summary>
        IEnumerable<IEvent> GetListOfEventsFromCprEvents(
            IEnumerable<ICompressionEvent> compressionEvents = null,
            IEnumerable<IVentilationEvent> ventilationEvents = null,
            IEnumerable<ICompressionInactivity> compressionInactivityEvents = null,
            IEnumerable<IShockDeliveredEvent> shockDeliveredEvents = null);

        /// <summary>
        /// When no type is given, `EventType.None` is passed.
        /// </summary>
        IEnumerable<ICycle> GetCycles(IEnumerable<IEvent> cprEventList, EventType eventType = EventType.None);

        /// <summary>
        /// Pairs each `HintType` with a `double` value drawn from the score.
        /// </summary>
        IEnumerable<KeyValuePair<HintType, double>> GetImprovementHint(IScore score);

        List<ITransition> FindTransitionsFromCycles(List<ICycle> cycles);
        /// <summary>
        /// `period` is an `int` window size used to group the source events.
        /// </summary>
        IEnumerable<PeriodWindowEvent> GetCompressionsInPeriodWindow(IEnumerable<IEvent> source, int period);
        List<PeriShockEventInfo> GetPeriShockInformationList(List<ICycle> cycles);
    }
}
