/*
 * Drives a rate gauge from two inputs. Numeric values are mapped onto a needle angle by three line
 * segments whose end angles are 0, 45, 135 and 180, and the result is sent to the view. Needle
 * angles are sorted into a lower, middle or end section and fed as triggers to a finite state
 * machine, whose enter and exit handlers switch the needle and the top, bottom and good targets on
 * the view. The section lines are only assigned in SetLimits, so it must run before either input
 * is used. Until then, reading Item1 or Item2 of a null tuple throws.
 */
using System;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.FiniteStateMachine;
using RandomSolutions;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.View
{
    public class RateStackController : IRateStackController
    {
        private readonly IRateStackView _rateStackView;
        /// <summary>
        /// Each remap tuple holds one line as (intercept, slope), since callers compute angle =
        /// value * Item2 + Item1.
        /// </summary>
        private Tuple<double, double> _lowerSectionRemapEquation;
        private Tuple<double, double> _midSectionRemapEquation;
        private Tuple<double, double> _endSectionRemapEquation;
        private readonly IStateMachine<RateStackStates, RateValueStates> _rateFsm;
        private ILimits _limits = new Limits();

        public RateStackController(IRateStackView rateStackView)
        {
            _rateStackView = rateStackView;
            _rateFsm = InitiateStateMachine();
        }

        private Tuple<double, double> CalculateFitLine(int zero, int sectionEnd, int zeroAngle, int endSectionAngle)
        {
            return MathUtils.CalculateTrendCurve(zero, sectionEnd, zeroAngle, endSectionAngle);
        }
   
        public void SetLimits(ILimits limits)
        {
            if (limits == null)
            {
                limits = new Limits
                {
                    LowerLimit = 100,
                    UpperLimit = 120,
                    MaxLimit = 220,
                    MinimumValueForEventDetection = 10,
                    MinimumValueForGoodRelease = 5
                };
            }
            _limits = limits;
            // With the null-fallback limits, the three calls pass (0, 100, 0, 45), (100, 120, 45,
            // 135) and (120, 220, 135, 180).
            _lowerSectionRemapEquation = CalculateFitLine(0, _limits.LowerLimit, 0, 45);
            _midSectionRemapEquation = CalculateFitLine(_limits.LowerLimit, _limits.UpperLimit, 45, 135);
            // The end section runs from UpperLimit to UpperLimit + LowerLimit, so it is as wide as
            // the lower section. With the fallback limits its top is 220, which equals MaxLimit.
            _endSectionRemapEquation = CalculateFitLine(_limits.UpperLimit, _limits.UpperLimit + _limits.LowerLimit, 135, 180);
        }

        public void OnNeedleRotation(double angleValue)
        {
            OnRotationTriggerFSMMachine(angleValue);
        }

        public void UpdateNeedlePositionOnValueChange(double value)
        {
            // Values above UpperLimit + LowerLimit are dropped, so the needle keeps its previous
            // angle.
            if (value > _limits.UpperLimit + _limits.LowerLimit) return;
            double angle;
            // LowerLimit and UpperLimit themselves fall into the middle branch and use the middle
            // line.
            if (value < _limits.LowerLimit)
            {
                angle = value * _lowerSectionRemapEquation.Item2 + _lowerSectionRemapEquation.Item1;
            }
            else if (value >= _limits.LowerLimit && value <= _limits.UpperLimit)
            {
                angle = value * _midSectionRemapEquation.Item2 + _midSectionRemapEquation.Item1;
            }
            else
            {
                // Values above UpperLimit + LowerLimit have already returned, so this clamp only
                // changes anything when MaxLimit is below that sum.
                if (value > _limits.MaxLimit) value = _limits.MaxLimit - 1;
                angle = value * _endSectionRemapEquation.Item2 + _endSectionRemapEquation.Item1;
            }
            
            _rateStackView.RotateNeedleTo(angle);
        }

        /// <summary>
        /// The transition table maps the Inactive trigger only from Bottom, Middle and Top, not
        /// from Inactive itself.
        /// </summary>
        public void OnInactivityReceived()
        {
            _rateFsm.Trigger(RateValueStates.Inactive);
        }

        /// <summary>
        /// Works together with _onExitState. Whatever entering a state turns on (the top target,
        /// the bottom target, the good-target highlight) is turned off by the matching exit case,
        /// so targets from earlier sections do not stay lit. Inactive is the exception: it hides
        /// the needle and good target on entry and shows them again on exit.
        /// </summary>
        private void _onEnterState(FsmEnterArgs<RateStackStates, RateValueStates> x)
        {
            switch (x.Fsm.Current)
            {
                case RateStackStates.Inactive:
                    _rateStackView.ActivateNeedle(false);
                    _rateStackView.ActivateGoodTarget(false);
                    _rateStackView.HighlightGoodTarget(false);
                    break;
                case RateStackStates.Top:
                    _rateStackView.ActivateNeedle(true);
                    _rateStackView.ActivateTopTarget(true);
                    _rateStackView.HighlightGoodTarget(false);
                    break;
                case RateStackStates.Bottom:
                    _rateStackView.ActivateNeedle(true);
                    _rateStackView.ActivateBottomTarget(true);
                    _rateStackView.HighlightGoodTarget(false);
                    break;
                case RateStackStates.Middle:
                    _rateStackView.ActivateGoodTarget(true);
                    _rateStackView.HighlightGoodTarget(true);
                    _rateStackView.ActivateNeedle(true);
                    break;
                default:
                    // Reached only for a RateStackStates value not listed above.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void _onExitState(FsmExitArgs<RateStackStates, RateValueStates> x)
        {
            switch (x.Fsm.Current)
            {
                case RateStackStates.Inactive:
                    _rateStackView.ActivateGoodTarget(true);
                    _rateStackView.ActivateNeedle(true);
                    break;
                case RateStackStates.Top:
                    _rateStackView.ActivateTopTarget(false);
                    break;
                case RateStackStates.Bottom:
                    _rateStackView.ActivateBottomTarget(false);
                    break;
                case RateStackStates.Middle:
                    _rateStackView.HighlightGoodTarget(false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The machine starts in Inactive, and Inactive can move to any section. Each section state
        /// can move to the other two sections or back to Inactive. No state lists its own trigger,
        /// so repeating the current section's trigger defines no transition.
        /// </summary>
        private IStateMachine<RateStackStates, RateValueStates> InitiateStateMachine()
        {
            return new FsmBuilder<RateStackStates, RateValueStates>( RateStackStates.Inactive )
                .State( RateStackStates.Inactive ).OnEnter( _onEnterState ).OnExit( _onExitState )
                .On( RateValueStates.AtEndSection ).JumpTo( RateStackStates.Top )
                .On( RateValueStates.AtLowerSection ).JumpTo( RateStackStates.Bottom )
                .On( RateValueStates.AtMiddleSection ).JumpTo( RateStackStates.Middle )
                .State( RateStackStates.Bottom ).OnEnter( _onEnterState ).OnExit( _onExitState )
                .On( RateValueStates.AtMiddleSection ).JumpTo( RateStackStates.Middle )
                .On( RateValueStates.AtEndSection ).JumpTo( RateStackStates.Top )
                .On( RateValueStates.Inactive ).JumpTo( RateStackStates.Inactive )
                .State( RateStackStates.Middle ).OnEnter( _onEnterState ).OnExit( _onExitState )
                .On( RateValueStates.AtLowerSection ).JumpTo( RateStackStates.Bottom )
                .On( RateValueStates.AtEndSection ).JumpTo( RateStackStates.Top )
                .On( RateValueStates.Inactive ).JumpTo( RateStackStates.Inactive )
                .State( RateStackStates.Top ).OnEnter( _onEnterState ).OnExit( _onExitState )
                .On( RateValueStates.AtLowerSection ).JumpTo( RateStackStates.Bottom )
                .On( RateValueStates.AtMiddleSection ).JumpTo( RateStackStates.Middle )
                .On( RateValueStates.Inactive ).JumpTo( RateStackStates.Inactive )
                .Build();
        }

        /// <summary>
        /// Sorts an angle using the same lines as UpdateNeedlePositionOnValueChange. Angles of zero
        /// or below count as Inactive. Angles below the lower line's angle at LowerLimit are the
        /// lower section. Angles between the middle line's angles at LowerLimit and UpperLimit,
        /// inclusive, are the middle section. Everything else is the end section.
        /// </summary>
        private void OnRotationTriggerFSMMachine(double angleValue)
        {
            var rateState = RateValueStates.Inactive;

            if (angleValue <= 0)
            {
                rateState = RateValueStates.Inactive;
            }
            else if (angleValue < _limits.LowerLimit * _lowerSectionRemapEquation.Item2
                     + _lowerSectionRemapEquation.Item1)
            {
                rateState = RateValueStates.AtLowerSection;
            }
            else if (angleValue >= _limits.LowerLimit * _midSectionRemapEquation.Item2
                     + _midSectionRemapEquation.Item1 && angleValue <= _limits.UpperLimit * _midSectionRemapEquation.Item2
                     + _midSectionRemapEquation.Item1)
            {
                rateState = RateValueStates.AtMiddleSection;
            }
            else
            {
                rateState = RateValueStates.AtEndSection;
            }

            _rateFsm.Trigger(rateState);
        }
    }
}
