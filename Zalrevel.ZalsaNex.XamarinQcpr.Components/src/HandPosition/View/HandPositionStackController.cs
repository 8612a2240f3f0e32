/*
 * Turns hand-position readings into indicator changes on an IHandPositionStackView through a
 * three-state machine that starts in Inactive. OnHandPositionReceived and OnInactivityReceived
 * only fire triggers. Every view change happens in the shared enter and exit hooks, which pick the
 * indicator from the machine's current state. The builder wires only a Bad trigger out of
 * Inactive, while Bad and Good each accept Inactivity and the opposite reading.
 */
using System;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.FiniteStateMachine;
using RandomSolutions;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.View
{
    public class HandPositionStackController : IHandPositionController
    {
        private readonly IHandPositionStackView _handPositionStackView;
        /// <summary>
        /// Built once in the constructor and the only state this controller keeps; it changes only
        /// through Trigger.
        /// </summary>
        private readonly IStateMachine<HandPositionStackStates, HandPositionValueStates> _rateFsm;

        public HandPositionStackController(IHandPositionStackView handHandPositionStackView)
        {
            _handPositionStackView = handHandPositionStackView;

            // The view field is assigned first because every enter and exit hook writes to it.
            _rateFsm = InitiateStateMachine();
        }

        public void OnInactivityReceived() {
            _rateFsm.Trigger(HandPositionValueStates.Inactivity);
        }

        public void OnHandPositionReceived(bool value)
        {
            // True maps to Good and false to Bad. For example, true while in Bad runs the exit
            // hook, which hides the bad indicator, then the enter hook, which shows the good one.
            _rateFsm.Trigger(value ? HandPositionValueStates.Good : HandPositionValueStates.Bad);
        }

        /// <summary>
        /// Shared by all three states: Bad and Good show their own indicator, while Inactive hides
        /// the bad one; any other enum value throws.
        /// </summary>
        private void _onEnterState(FsmEnterArgs<HandPositionStackStates, HandPositionValueStates> x) {
            switch (x.Fsm.Current) {
                case HandPositionStackStates.Inactive:
                    _handPositionStackView.ShowBadHandPosition(false);
                    break;
                case HandPositionStackStates.Bad:
                    _handPositionStackView.ShowBadHandPosition(true);
                    break;
                case HandPositionStackStates.Good:
                    _handPositionStackView.ShowGoodHandPosition(true);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Hides the indicator of whichever state Fsm.Current reports; Inactive has nothing to
        /// hide, and an unknown value throws.
        /// </summary>
        private void _onExitState(FsmExitArgs<HandPositionStackStates, HandPositionValueStates> x) {
            switch (x.Fsm.Current) {
                case HandPositionStackStates.Bad:
                    _handPositionStackView.ShowBadHandPosition(false);
                    break;
                case HandPositionStackStates.Good:
                    _handPositionStackView.ShowGoodHandPosition(false);
                    break;
                case HandPositionStackStates.Inactive:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private IStateMachine<HandPositionStackStates, HandPositionValueStates> InitiateStateMachine() {
            return new FsmBuilder<HandPositionStackStates, HandPositionValueStates>(HandPositionStackStates.Inactive)
                .State(HandPositionStackStates.Inactive)
                .OnEnter(_onEnterState)
                .OnExit(_onExitState)
                .On(HandPositionValueStates.Bad).JumpTo(HandPositionStackStates.Bad)
                .State(HandPositionStackStates.Bad)
                .OnEnter(_onEnterState)
                .OnExit(_onExitState)
                .On(HandPositionValueStates.Good).JumpTo(HandPositionStackStates.Good)
                .On(HandPositionValueStates.Inactivity).JumpTo(HandPositionStackStates.Inactive)
                .State(HandPositionStackStates.Good)
                .OnEnter(_onEnterState)
                .OnExit(_onExitState)
                .On(HandPositionValueStates.Bad).JumpTo(HandPositionStackStates.Bad)
                .On(HandPositionValueStates.Inactivity).JumpTo(HandPositionStackStates.Inactive)
                .Build();
        }
    }
}
