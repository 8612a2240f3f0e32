// Stand-in of RandomSolutions' FsmEnterArgs: passed to a state's enter handler, with the state
// machine already in the new state.
namespace RandomSolutions
{
    public class FsmEnterArgs<TState, TEvent>
    {
        public FsmEnterArgs(IStateMachine<TState, TEvent> fsm, TState prevState)
        {
            Fsm = fsm;
            PrevState = prevState;
        }

        public IStateMachine<TState, TEvent> Fsm { get; }

        public TState PrevState { get; }
    }
}
