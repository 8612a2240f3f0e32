// Stand-in of RandomSolutions' FsmExitArgs: passed to a state's exit handler, with the state
// machine still in the state being left.
namespace RandomSolutions
{
    public class FsmExitArgs<TState, TEvent>
    {
        public FsmExitArgs(IStateMachine<TState, TEvent> fsm, TState nextState)
        {
            Fsm = fsm;
            NextState = nextState;
        }

        public IStateMachine<TState, TEvent> Fsm { get; }

        public TState NextState { get; }
    }
}
