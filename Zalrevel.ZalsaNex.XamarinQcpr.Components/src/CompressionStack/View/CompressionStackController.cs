/*
 * Turns a stream of wave values into a compression-stack display. Each value is checked against
 * the configured limits to pick a WaveStateEvent, which is fed to a state machine. The machine's
 * enter and exit callbacks switch target, bar and slider indicators on the view. Unless the
 * machine sits in Top or Initial, the value is also remapped along a fitted line into a slider
 * position scaled to the view's height. Separate entry points handle inactivity,
 * end-of-compression summaries and feedback messages that drive the warning arrows. SetLimits must
 * run before any value arrives, because classifying and remapping read the limits and the line it
 * stores.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.FiniteStateMachine.Enums;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils;
using RandomSolutions;
using System;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.View
{
    public class CompressionStackController : ICompressionStackViewController
    {
        private readonly ICompressionStackView _compressionStackView;
        /// <summary>
        /// Built once in the constructor. Its Current state is read both when classifying a value
        /// (good release is ignored while Initial) and when deciding whether to move the slider.
        /// </summary>
        private readonly IStateMachine<CompressionStackState, WaveStateEvent> _compressionFsm;
        private ILimits _limits;
        /// <summary>
        /// Item1 is the intercept and Item2 the slope, as RemapWaveValue applies them; this stays
        /// null until SetLimits runs.
        /// </summary>
        private Tuple<double, double> _remapEquation;
        /// <summary>
        /// The state left to reach the current one, captured on each registered enter. Exit
        /// handlers therefore still see the predecessor of the state being left.
        /// </summary>
        private CompressionStackState _previousState;
        /// <summary>
        /// The target of the transition in progress, captured on exit so that exit handlers can
        /// react to where the wave is heading.
        /// </summary>
        private CompressionStackState _nextState;

        public CompressionStackController(ICompressionStackView compressionStackView)
        {
            _compressionStackView = compressionStackView;
            _compressionFsm = InitiateStateMachine();
        }

        public void SetLimits(ILimits limits)
        {
            _limits = limits;
            // The line also depends on the view's start and bottom-target percentages as read at
            // this moment, so later changes to them only apply after another SetLimits call.
            RecalculateTrendLine();
        }

        public void UpdateSliderPositionOnValueChange(double value)
        {
            // Triggering first makes Current reflect this value before the slider check below.
            _compressionFsm.Trigger(GetWaveStateEvent(value));

            // The slider stays put at the top target and before a compression starts. In
            // GoodRelease, MovingSlide, Bottom and TooDeep it follows the value.
            if (_compressionFsm.Current == CompressionStackState.Top || _compressionFsm.Current == CompressionStackState.Initial)
                return;

            var remappedWaveValue = RemapWaveValue(value);
            _compressionStackView.UpdateSliderPosition(remappedWaveValue);
        }

        public void OnCompressionComplete(ICompressionComplete compressionComplete)
        {
            if (compressionComplete is null) 
                return;

            if (compressionComplete.IncompleteRelease)
            {
                _compressionStackView.HistoricGoodReleaseTarget(false);
            }

            // With no limits set, the lifted comparison against null is false, so the bottom
            // target is left alone.
            if (compressionComplete.MaxCompressionDepth < _limits?.LowerLimit)
            {
                _compressionStackView.HistoricBottomTarget(false);
            }
        }

        public void UpdateOnQcprFeedback(IFeedback feedback)
        {
            if (feedback is null)
                return;

            Console.WriteLine($"IFeedback = {feedback}.");
            // Each indicator method lights its own arrow only when FeedbackLevel is non-zero and
            // clears the other two arrows. At most one arrow is lit after any recognised feedback.
            switch (feedback.CompressionStackFeedback)
            {
                case CompressionStackFeedback.FeedbackCompressionTooDeep:
                    ShowTooDeepIndicators(feedback.FeedbackLevel);
                    break;
                case CompressionStackFeedback.FeedbackIncompleteRelease:
                    ShowIncompleteReleaseIndicators(feedback.FeedbackLevel);
                    break;
                case CompressionStackFeedback.FeedbackCompressionTooShallow:
                    ShowTooShallowIndicators(feedback.FeedbackLevel);
                    break;
                default:
                    Console.WriteLine($"IFeedback = {feedback} not found.");
                    break;
            }
        }
        public void OnInactivityReceived()
        {
            // Every state maps inactivity to Initial, whose enter handler hides the whole stack.
            _compressionFsm.Trigger(WaveStateEvent.WaveInactivity);
        }

        /// <summary>
        /// Ranges are tested in this order and the first match wins. With
        /// MinimumValueForGoodRelease 5, MinimumValueForEventDetection 10, LowerLimit 50 and
        /// UpperLimit 60: 3 gives good release (unless Initial), 7 gives top, 30 gives slider area,
        /// 55 or exactly 60 gives bottom, and 65 gives too deep.
        /// </summary>
        private WaveStateEvent GetWaveStateEvent(double value)
        {
            // Start is kept when nothing matches, for example a value below
            // MinimumValueForGoodRelease while still Initial. No state configured here declares a
            // transition for Start.
            var waveStateEvent = WaveStateEvent.Start;
            if (IsWaveAtGoodRelease(value))
            {
                waveStateEvent = WaveStateEvent.WaveAtGoodRelease;
            }
            else if (IsWaveAtTopTarget(value))
            {
                waveStateEvent = WaveStateEvent.WaveAtTopTarget;
            }
            else if (IsWaveAtSlideAbleArea(value))
            {
                waveStateEvent = WaveStateEvent.WaveAtSliderArea;
            }
            else if (IsWaveAtBottomTarget(value))
            {
                waveStateEvent = WaveStateEvent.WaveAtBottomTarget;
            }
            else if (IsWaveAtTooDeepTarget(value))
            {
                waveStateEvent = WaveStateEvent.WaveAtTooDeep;
            }

            return waveStateEvent;
        }

        /// <summary>
        /// Records the predecessor before dispatching, so the per-state enter methods can tell how
        /// the wave arrived.
        /// </summary>
        private void _onEnterState(FsmEnterArgs<CompressionStackState, WaveStateEvent> x)
        {
            _previousState = x.PrevState;
            switch (x.Fsm.Current)
            {
                case CompressionStackState.Initial:
                    _compressionStackView.HideAll();
                    break;
                case CompressionStackState.Top:
                    OnEnterTopTarget();
                    break;
                case CompressionStackState.Bottom:
                    OnEnterBottomTarget();
                    break;
                case CompressionStackState.TooDeep:
                    OnEnterTooDeepTarget();
                    break;
                case CompressionStackState.MovingSlide:
                    OnEnterSlideAbleArea();
                    break;
                case CompressionStackState.GoodRelease:
                    OnEnterInGoodRelease();
                    break;
                default:
                    Console.WriteLine($"State {x.Fsm.Current} not found.");
                    break;
            }
        }

        /// <summary>
        /// GoodRelease registers no exit handler, so this is not called when leaving it and
        /// _nextState keeps its earlier value then.
        /// </summary>
        private void _onExitState(FsmExitArgs<CompressionStackState, WaveStateEvent> x)
        {
            _nextState = x.NextState;
            switch (x.Fsm.Current)
            {
                case CompressionStackState.Top:
                    OnExitingTopTarget();
                    break;
                case CompressionStackState.Bottom:
                    OnExitingBottomTarget();
                    break;
                case CompressionStackState.TooDeep:
                    OnExitingTooDeepTarget();
                    break;
                case CompressionStackState.MovingSlide:
                    OnExitingSlideAbleArea();
                    break;
                case CompressionStackState.GoodRelease:
                    Console.WriteLine("State ignored");
                    break;
                case CompressionStackState.Initial:
                    break;
                default:
                    Console.WriteLine($"State {x.Fsm.Current} not found.");
                    break;
            }
        }

        private void OnEnterBottomTarget()
        {
            // A Bottom reached by coming back up from TooDeep does not count as reaching the
            // target.
            if (_previousState == CompressionStackState.TooDeep)
                return;

            _compressionStackView.AchievedBottomTarget(true);
        }

        private void OnExitingBottomTarget()
        {
            _compressionStackView.AchievedBottomTarget(false);

            // The historic bottom marker is set only for a clean pass, one that neither came from
            // TooDeep nor is leaving into TooDeep.
            if (_previousState == CompressionStackState.TooDeep || _nextState == CompressionStackState.TooDeep)
            {
                _compressionStackView.HistoricBottomTarget(false);
                return;
            }

            _compressionStackView.HistoricBottomTarget(true);
        }

        private void OnEnterTooDeepTarget()
        {
            _compressionStackView.TooDeepBar(true);
        }

        private void OnExitingTooDeepTarget()
        {
            _compressionStackView.TooDeepBar(false);
        }

        private void OnEnterTopTarget()
        {
            // Top reached on the way back from GoodRelease, or from Initial, does not reactivate
            // the target.
            if (_previousState == CompressionStackState.Initial || _previousState == CompressionStackState.GoodRelease)
                return;

            _compressionStackView.ActivateTopTarget(true);
        }

        private void OnEnterInGoodRelease()
        {
            // Skips lighting the release target when the machine arrives straight from Initial.
            if (_previousState == CompressionStackState.Initial)
                return;

            _compressionStackView.AchievedGoodReleaseTarget(true);
        }

        private void OnExitingTopTarget()
        {
            _compressionStackView.ActivateTopTarget(false);
            _compressionStackView.AchievedGoodReleaseTarget(false);
            // The historic good-release marker shows whether this Top was entered from
            // GoodRelease, so a pass that came directly from the slide area clears it.
            _compressionStackView.HistoricGoodReleaseTarget(_previousState == CompressionStackState.GoodRelease);
        }

        private void OnEnterSlideAbleArea()
        {
            _compressionStackView.CompressionSliderVisibility(true);
        }

        private void OnExitingSlideAbleArea()
        {
            _compressionStackView.CompressionSliderVisibility(false);

            // Lights the target the wave is entering as the slider hides. Bottom's own enter
            // handler also sets it, and other destinations are only logged.
            switch (_nextState)
            {
                case CompressionStackState.Top:
                    _compressionStackView.ActivateTopTarget(true);
                    break;
                case CompressionStackState.Bottom:
                    _compressionStackView.AchievedBottomTarget(true);
                    break;
                case CompressionStackState.Initial:
                    Console.WriteLine("State ignored");
                    break;
                case CompressionStackState.TooDeep:
                    Console.WriteLine("State ignored");
                    break;
                case CompressionStackState.MovingSlide:
                    Console.WriteLine("State ignored");
                    break;
                case CompressionStackState.GoodRelease:
                    Console.WriteLine("State ignored");
                    break;
                default:
                    Console.WriteLine($"State {_nextState} not found.");
                    break;
            }
        }

        /// <summary>
        /// The bottom arrow shows only for a non-zero level; the other arrows are cleared.
        /// </summary>
        private void ShowTooShallowIndicators(int warning)
        {
            _compressionStackView.BottomArrow(warning != 0);
            _compressionStackView.TooDeepArrow(false);
            _compressionStackView.TopArrow(false);
        }

        private void ShowIncompleteReleaseIndicators(int warning)
        {
            // Besides showing the top arrow for a non-zero level, this clears the historic
            // good-release marker even when the level is zero.
            _compressionStackView.TopArrow(warning != 0);
            _compressionStackView.BottomArrow(false);
            _compressionStackView.TooDeepArrow(false);
            _compressionStackView.HistoricGoodReleaseTarget(false);
        }

        private void ShowTooDeepIndicators(int warning)
        {
            // The too-deep arrow shows only for a non-zero level; the top and bottom arrows are
            // cleared.
            _compressionStackView.TooDeepArrow(warning != 0);
            _compressionStackView.TopArrow(false);
            _compressionStackView.BottomArrow(false);
        }

        /// <summary>
        /// A typical path runs Initial, MovingSlide, Bottom, optionally TooDeep and back to Bottom,
        /// then MovingSlide, Top, GoodRelease and Top again. Initial can only leave toward
        /// MovingSlide, and TooDeep can only return to Bottom or Initial.
        /// </summary>
        private IStateMachine<CompressionStackState, WaveStateEvent> InitiateStateMachine()
        {
            return new FsmBuilder<CompressionStackState, WaveStateEvent>(CompressionStackState.Initial)
                .State(CompressionStackState.Initial)
                    .OnEnter(_onEnterState)
                    .OnExit(_onExitState)
                    .On(WaveStateEvent.WaveAtSliderArea)
                        .JumpTo(CompressionStackState.MovingSlide)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                .State(CompressionStackState.Top)
                    .OnEnter(_onEnterState)
                    .OnExit(_onExitState)
                    .On(WaveStateEvent.WaveAtSliderArea)
                        .JumpTo(CompressionStackState.MovingSlide)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                    .On(WaveStateEvent.WaveAtGoodRelease)
                        .JumpTo(CompressionStackState.GoodRelease)
                .State(CompressionStackState.GoodRelease)
                    .OnEnter(_onEnterState)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                    .On(WaveStateEvent.WaveAtTopTarget)
                        .JumpTo(CompressionStackState.Top)
                    .On(WaveStateEvent.WaveAtSliderArea)
                        .JumpTo(CompressionStackState.MovingSlide)
                .State(CompressionStackState.MovingSlide)
                    .OnEnter(_onEnterState)
                    .OnExit(_onExitState)
                    .On(WaveStateEvent.WaveAtBottomTarget)
                        .JumpTo(CompressionStackState.Bottom)
                    .On(WaveStateEvent.WaveAtTopTarget)
                        .JumpTo(CompressionStackState.Top)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                    .On(WaveStateEvent.WaveAtGoodRelease)
                        .JumpTo(CompressionStackState.GoodRelease)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                .State(CompressionStackState.Bottom)
                    .OnEnter(_onEnterState)
                    .OnExit(_onExitState)
                    .On(WaveStateEvent.WaveAtTooDeep)
                    .JumpTo(CompressionStackState.TooDeep)
                    .On(WaveStateEvent.WaveAtSliderArea)
                        .JumpTo(CompressionStackState.MovingSlide)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                .State(CompressionStackState.TooDeep)
                    .OnEnter(_onEnterState)
                    .OnExit(_onExitState)
                    .On(WaveStateEvent.WaveAtBottomTarget)
                        .JumpTo(CompressionStackState.Bottom)
                    .On(WaveStateEvent.WaveInactivity)
                        .JumpTo(CompressionStackState.Initial)
                .Build();
        }

        private bool IsWaveAtTooDeepTarget(double value)
        {
            // Strictly above UpperLimit, so UpperLimit itself still counts as the bottom target.
            return value > _limits.UpperLimit;
        }

        private bool IsWaveAtTopTarget(double value)
        {
            // A half-open band: MinimumValueForEventDetection itself already belongs to the slider
            // area.
            return value >= _limits.MinimumValueForGoodRelease && value < _limits.MinimumValueForEventDetection;
        }

        private bool IsWaveAtBottomTarget(double value)
        {
            // Both ends are inclusive, which makes it the only range that includes its upper
            // bound.
            return value >= _limits.LowerLimit && value <= _limits.UpperLimit;
        }

        private bool IsWaveAtSlideAbleArea(double value)
        {
            // Ends just before LowerLimit, where the bottom range starts.
            return value >= _limits.MinimumValueForEventDetection && value < _limits.LowerLimit;
        }

        private bool IsWaveAtGoodRelease(double value)
        {
            // Ignored while Initial, so small values before the first compression do not count as
            // a release.
            return value < _limits.MinimumValueForGoodRelease && _compressionFsm.Current != CompressionStackState.Initial;
        }

        private Tuple<double, double> CalculateFitLine()
        {
            // Passes the slide-area bounds together with the view's start and bottom-target
            // percentages to MathUtils.CalculateTrendCurve. The returned pair is then used as
            // intercept and slope.
            return MathUtils.CalculateTrendCurve(_limits.MinimumValueForEventDetection,
                                                    _limits.LowerLimit,
                                                    _compressionStackView.StartLimitInPercentage,
                                                    _compressionStackView.BottomTargetLimitInPercentage);
        }

        private void RecalculateTrendLine()
        {
            _remapEquation = CalculateFitLine();
        }

        private double RemapWaveValue(double value)
        {
            // Example with intercept 10 and slope 2: a value of 20 gives 50 percent, and with
            // ChildHeight 400 the slider moves to 200.
            double remappedValue = (value * _remapEquation.Item2) + _remapEquation.Item1;
            double remappedPercentMatch = (remappedValue * _compressionStackView.ChildHeight) / 100;
            return remappedPercentMatch;
        }
    }
}
