/*
 * A classified pause or shock between cycles, with its start, length and the cycle inside it.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions
{
    public interface ITransition
    {
        TransitionType TransitionType { get; set; }
        long StartTransitionTimeStamp { get; set; }
        long TransitionDuration { get; set; }
        /// <summary>
        /// The cycle enclosed by the transition, such as the ventilation cycle in a
        /// `CompressionVentilationCompression` pause.
        /// </summary>
        ICycle InnerCycle { get; set; }
    }
}
