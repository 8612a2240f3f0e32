/*
 * Declares the calculation surface that turns merged CPR event sequences and score records into
 * feedback for the summary video labels. Most members take an `IEnumerable<IEvent>`, which has the
 * shape `IDataIngestion.GetListOfEventsFromCprEvents` returns. Scores go in as `IScore` for
 * improvement tips and as `IScoreForMessageLevel` for performance levels. Timing queries return
 * pauses and shocks as `ITransition` lists, best sets as `long` values, and pause times as
 * `double` values.
 */
using System.Collections.Generic;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Events.Abstraction;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Message;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.QcprModels;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Abstractions
{
    public interface ICalculations
    {
        /// <summary>
        /// The three raw event streams are optional and default to null, so callers can pass only
        /// the score. `defaultIndex` defaults to 0.
        /// </summary>
        IImprovementTip TipForImprovement(IScore score,
            IEnumerable<ICompressionEvent> compressionEvents = null,
            IEnumerable<IVentilationEvent> ventilationEvents = null,
            IEnumerable<ICompressionInactivity> compressionInactivityEvents = null,
            int defaultIndex = 0);

        PerformanceLevel GetSessionPerformanceLevel(IScoreForMessageLevel scoreForMessageLevel);

        long GetBestCompressionSet(IEnumerable<IEvent> events);
        long GetBestVentilationTransition(IEnumerable<IEvent> events);

        double GetTotalTimeOfVentilationPauses(IEnumerable<IEvent> eventList);
        /// <summary>
        /// `includeLastIncativity` is false by default, so a caller must opt in to include the last
        /// inactivity.
        /// </summary>
        List<ITransition> GetShockTransitions(IEnumerable<IEvent> events, bool includeLastIncativity = false);
        TotalAndAveragedTimeOfPeriShockInfo GetAveragedPeriShockInformation(IEnumerable<IEvent> events);
        double GetAverageVentilationPauses(IEnumerable<IEvent> eventList);
        List<PeriShockEventInfo> GetPeriShockEventInfo(IEnumerable<IEvent> events);
        /// <summary>
        /// `maxNumberOfSets` caps how many `long` values are requested; the ventilation variant
        /// below takes the same cap.
        /// </summary>
        List<long> GetListOfBestCompressionSet(IEnumerable<IEvent> events, int maxNumberOfSets);
        List<long> GetListOfBestVentilationSet(IEnumerable<IEvent> events, int maxNumberOfSets);

        /// <summary>
        /// When no type is given, it filters for `CompressionVentilationCompression`, which is also
        /// the zero value of `TransitionType`.
        /// </summary>
        List<ITransition> GetOrderedPausesOfType(IEnumerable<IEvent> events,
            Enums.Transition.TransitionType transitionType =
                Enums.Transition.TransitionType.CompressionVentilationCompression);

        /// <summary>
        /// `addLastPauses` is false by default, so the last pauses are included only on request.
        /// </summary>
        List<ITransition> GetAllPauses(IEnumerable<IEvent> events, bool addLastPauses = false);

        ScorePerformanceLevel GetTotalScorePerformanceLevel(IScoreForMessageLevel scoreForMessageLevel);
        ScorePerformanceLevel GetFlowFractionPerformanceLevel(IScoreForMessageLevel scoreForMessageLevel);
    }
}
