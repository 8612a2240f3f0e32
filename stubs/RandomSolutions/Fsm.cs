// Stand-in of RandomSolutions' state machine, as built by FsmBuilder: each state has its
// transitions by event and optional enter and exit handlers.
using System;
using System.Collections.Generic;

namespace RandomSolutions
{
    public class Fsm<TState, TEvent> : IStateMachine<TState, TEvent>
    {
        internal class StateEntry
        {
            public Action<FsmEnterArgs<TState, TEvent>> OnEnter;
            public Action<FsmExitArgs<TState, TEvent>> OnExit;
            public readonly Dictionary<TEvent, TState> Transitions = new Dictionary<TEvent, TState>();
        }

        private readonly Dictionary<TState, StateEntry> states;

        internal Fsm(TState initial, Dictionary<TState, StateEntry> states)
        {
            Current = initial;
            this.states = states;
        }

        public TState Current { get; private set; }

        /// <summary>
        /// A transition, also one back to the same state, runs the exit handler of the state
        /// left, then the enter handler of the state entered.
        /// </summary>
        public bool Trigger(TEvent e)
        {
            if (!states.TryGetValue(Current, out var entry) || !entry.Transitions.TryGetValue(e, out var next))
                return false;

            var previous = Current;
            entry.OnExit?.Invoke(new FsmExitArgs<TState, TEvent>(this, next));
            Current = next;
            if (states.TryGetValue(next, out var nextEntry))
                nextEntry.OnEnter?.Invoke(new FsmEnterArgs<TState, TEvent>(this, previous));
            return true;
        }
    }
}
