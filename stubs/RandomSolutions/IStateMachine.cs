// Stand-in of RandomSolutions' IStateMachine: the current state and the trigger of an event.
namespace RandomSolutions
{
    public interface IStateMachine<TState, TEvent>
    {
        TState Current { get; }

        /// <summary>
        /// Moves along the current state's transition for the event; an event the current state
        /// has no transition for changes nothing and returns false.
        /// </summary>
        bool Trigger(TEvent e);
    }
}
