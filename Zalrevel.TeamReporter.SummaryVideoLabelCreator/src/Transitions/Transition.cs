/*
 * Record built by FindTransitionsFromCycles: the kind of pause, its start at the end of the cycle
 * before, its length up to the next cycle's start, and the inner cycle.
 */
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Cycles;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions.Abstractions;

namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Transitions
{
    public class Transition : ITransition
    {
        public TransitionType TransitionType { get; set; }
        public long StartTransitionTimeStamp { get; set; }
        public long TransitionDuration { get; set; }
        public ICycle InnerCycle { get; set; }
    }
}
