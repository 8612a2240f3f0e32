// Stand-in of RandomSolutions' FsmBuilder: a fluent description of states, their enter and exit
// handlers and their transitions (On(event).JumpTo(state)), built into an Fsm.
using System;
using System.Collections.Generic;

namespace RandomSolutions
{
    public class FsmBuilder<TState, TEvent>
    {
        private readonly TState initial;
        private readonly Dictionary<TState, Fsm<TState, TEvent>.StateEntry> states = new Dictionary<TState, Fsm<TState, TEvent>.StateEntry>();
        private Fsm<TState, TEvent>.StateEntry currentState;
        private TEvent currentEvent;

        public FsmBuilder(TState initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The following OnEnter, OnExit and On calls describe this state.
        /// </summary>
        public FsmBuilder<TState, TEvent> State(TState state)
        {
            if (!states.TryGetValue(state, out currentState))
            {
                currentState = new Fsm<TState, TEvent>.StateEntry();
                states.Add(state, currentState);
            }
            return this;
        }

        public FsmBuilder<TState, TEvent> OnEnter(Action<FsmEnterArgs<TState, TEvent>> action)
        {
            currentState.OnEnter = action;
            return this;
        }

        public FsmBuilder<TState, TEvent> OnExit(Action<FsmExitArgs<TState, TEvent>> action)
        {
            currentState.OnExit = action;
            return this;
        }

        /// <summary>
        /// The event of the next JumpTo.
        /// </summary>
        public FsmBuilder<TState, TEvent> On(TEvent e)
        {
            currentEvent = e;
            return this;
        }

        /// <summary>
        /// A second transition for the same event replaces the first.
        /// </summary>
        public FsmBuilder<TState, TEvent> JumpTo(TState state)
        {
            currentState.Transitions[currentEvent] = state;
            return this;
        }

        public IStateMachine<TState, TEvent> Build()
        {
            return new Fsm<TState, TEvent>(initial, states);
        }
    }
}
