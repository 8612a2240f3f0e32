/*
 * Turns a stream of ventilation wave samples into a bar whose color shows which limit band the
 * wave reached. UpdateOnVentilationWave first passes each sample through a buffer that lets one
 * through only once the buffer is full and, for sizes of three or more, its first three entries
 * rose strictly. It then creates the bar on the first qualifying sample, maps the value to a
 * lower, middle or top trigger for the state machine, and hands the value to the view. Entering
 * Middle or Top recolors the bar as it happens. OnVentilationCompleteEvent sets a final color from
 * the last state and re-arms bar creation. SetLimits must run before any sample, because _limits
 * starts null.
 */
using System;
using System.Collections.Generic;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.FiniteStateMachine;
using RandomSolutions;
using SkiaSharp;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.View
{
    public class VentilationViewController : IVentilationViewController
    {
        private readonly IVentilationStackView _ventilationView;
        private ILimits _limits;
        private readonly IStateMachine<VentilationStackStates, VentilationWaveState> _ventilationFsm;
        /// <summary>
        /// Set by the first sample at or above the detection minimum and cleared by
        /// OnVentilationCompleteEvent, so one bar is created per wave.
        /// </summary>
        private bool _isVentBarCreated;
        
        /// <summary>
        /// _buffer collects samples for IsValidRaiseOfWave, and _lastBufferValue keeps the newest
        /// one so that a completion carrying 0 can reuse it. _bufferVentilationCount is the buffer
        /// size: 1 or less turns buffering off, and only the first three entries are ever compared.
        /// </summary>
        private List<double> _buffer = new List<double>();
        private double _lastBufferValue;
        public int _bufferVentilationCount = 3;

        public VentilationViewController(IVentilationStackView ventilationView)
        {
            this._ventilationView = ventilationView;
            _ventilationFsm = InitiateStateMachine();
        }

        public void SetLimits(ILimits limits)
        {
            _limits = limits;
            _ventilationView.SetLimitsForBackground(limits);
        }

        public void UpdateOnVentilationWave(double value ,bool isCompletesEvent = false)
        {
            // The & operator evaluates both operands, which gives the same result here as &&.
            if (value == 0 & isCompletesEvent)
            {
                value = _lastBufferValue;
            }
            // IsValidRaiseOfWave is the left operand, so it runs on every call, completion events
            // included, and each call adds to the buffer. Completion events then carry on even
            // when the check fails.
            if(!IsValidRaiseOfWave(value) && !isCompletesEvent) return;
            
            // Samples below the detection minimum stop here, before the bar is created or the
            // state machine is triggered.
            if(value < _limits.MinimumValueForEventDetection) return;

            if ((int) value >= _limits.MinimumValueForEventDetection && !_isVentBarCreated)
            {
                _ventilationView.CreateVentilationBar();
                _isVentBarCreated = true;
            }

            // With LowerLimit 100, UpperLimit 120 and detection minimum 10, a value of 110
            // triggers middle, 120 triggers top and 50 triggers lower. A value of exactly 10
            // passes the earlier check but fails the strict greater-than below, so it falls to
            // Inactive.
            if (value >= _limits.LowerLimit && value < _limits.UpperLimit)
            {
                _ventilationFsm.Trigger( VentilationWaveState.AtMiddleSection );
            }
            else if (value >= _limits.UpperLimit)
            {
                _ventilationFsm.Trigger( VentilationWaveState.AtTopSection );
            }
            else if (value < _limits.LowerLimit && value > _limits.MinimumValueForEventDetection)
            {
                _ventilationFsm.Trigger( VentilationWaveState.AtLowerSection );
            }
            else
            {
                _ventilationFsm.Trigger( VentilationWaveState.Inactive );
            }
            
            _ventilationView.SetWaveValue(value);
        }

        /// <summary>
        /// Example with size 3: the samples 10, 12, 15 return false, false, then true, and the
        /// buffer is emptied. The samples 10, 9, 15 return false on the third call, and the fourth
        /// call clears the full buffer and starts over. A size of 2 passes after any two samples
        /// without comparing them.
        /// </summary>
        private bool IsValidRaiseOfWave(double value)
        {
            if (_bufferVentilationCount <= 1)
            {
                _buffer.Clear();
                return true;
            }
            
            //When buffer is loaded, clear and continue calibration
            if (_buffer.Count >= _bufferVentilationCount)
            {
                _buffer.Clear();
            }

            _buffer.Add(value);
            _lastBufferValue = value;
            if (_buffer.Count < _bufferVentilationCount)
            {
                return false;
            }
            if (_bufferVentilationCount >= 3)
            {
                if (!(_buffer[2] > _buffer[1] && _buffer[1] > _buffer[0]))
                {
                    return false;
                }
            }
            
            _buffer.Clear();
            return true;
        }

        /// <summary>
        /// Acts only if a bar was created since the last completion. The state machine is not reset
        /// here, so the next wave starts from whatever state this one ended in.
        /// </summary>
        public void OnVentilationCompleteEvent()
        {
            if (_isVentBarCreated)
            {
                _isVentBarCreated = false;
            }
            else
            {
                return;
            }

            switch (_ventilationFsm.Current)
            {
                // Bottom and Top share one final color, which differs from the color Top gets on
                // entry. Middle keeps the same color it got on entry.
                case VentilationStackStates.Initial:
                    _ventilationView.SetBarColorTo(SKColors.Transparent);
                    break;
                case VentilationStackStates.Bottom:
                case VentilationStackStates.Top:
                    _ventilationView.SetBarColorTo(SKColor.Parse("#E97116"));
                    break;
                case VentilationStackStates.Middle:
                    _ventilationView.SetBarColorTo(SKColor.Parse("#419D55"));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only Middle and Top recolor the bar on entry. Initial and Bottom leave the current color
        /// as it is.
        /// </summary>
        private void _onEnterState(FsmEnterArgs<VentilationStackStates, VentilationWaveState> x)
        {
            switch (x.Fsm.Current)
            {
                case VentilationStackStates.Middle:
                    _ventilationView.SetBarColorTo(SKColor.Parse("#419D55"));
                    break;
                case VentilationStackStates.Top:
                    _ventilationView.SetBarColorTo(SKColor.Parse("#EC6F11"));
                    break;
                case VentilationStackStates.Initial:
                case VentilationStackStates.Bottom:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Initial can reach any band. Each band can reach the other two, or return to Initial on
        /// the Inactive trigger. Only enter handlers are registered, so leaving a state changes
        /// nothing on the view.
        /// </summary>
        private IStateMachine<VentilationStackStates, VentilationWaveState> InitiateStateMachine()
        {
            return new FsmBuilder<VentilationStackStates, VentilationWaveState>( VentilationStackStates.Initial )
                .State( VentilationStackStates.Initial ).OnEnter( _onEnterState )
                .On( VentilationWaveState.AtTopSection ).JumpTo( VentilationStackStates.Top )
                .On( VentilationWaveState.AtLowerSection ).JumpTo( VentilationStackStates.Bottom )
                .On( VentilationWaveState.AtMiddleSection ).JumpTo( VentilationStackStates.Middle )
                .State( VentilationStackStates.Bottom ).OnEnter( _onEnterState )
                .On( VentilationWaveState.AtMiddleSection ).JumpTo( VentilationStackStates.Middle )
                .On( VentilationWaveState.AtTopSection ).JumpTo( VentilationStackStates.Top )
                .On( VentilationWaveState.Inactive ).JumpTo( VentilationStackStates.Initial )
                .State( VentilationStackStates.Middle ).OnEnter( _onEnterState )
                .On( VentilationWaveState.AtLowerSection ).JumpTo( VentilationStackStates.Bottom )
                .On( VentilationWaveState.AtTopSection ).JumpTo( VentilationStackStates.Top )
                .On( VentilationWaveState.Inactive ).JumpTo( VentilationStackStates.Initial )
                .State( VentilationStackStates.Top ).OnEnter( _onEnterState )
                .On( VentilationWaveState.AtLowerSection ).JumpTo( VentilationStackStates.Bottom )
                .On( VentilationWaveState.AtMiddleSection ).JumpTo( VentilationStackStates.Middle )
                .On( VentilationWaveState.Inactive ).JumpTo( VentilationStackStates.Initial )
                .Build();
        }
    }
}
