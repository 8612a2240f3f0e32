/*
 * Tracks the live state of a manikin recording session as bindable properties and records each
 * completed event into the session data. BLE notifications arrive through the On… handlers
 * (session control, compression and ventilation waves and complete events, inactivity, AED shocks,
 * scores and feedback). Each handler updates properties that raise PropertyChanged and appends
 * compression, ventilation, inactivity or shock models to
 * SessionRecordingManager.Current.CurrentSessionData. Event times are rebased to session-relative
 * milliseconds by one of two helpers, chosen by UseManikinTimeStampRelations: the manikin-clock
 * path measures from FirstEventTimeStamp, and the wall-clock path measures from
 * FirstEventStartTime, both minus summed session pauses. The first compression or ventilation sets
 * those two bases, and the LastEvent* properties carry state between handlers for shock pauses and
 * inactivity spans.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.AedLink;
using Zalrevel.Ble.ServiceDefinitions.Compression;
using Zalrevel.Ble.ServiceDefinitions.Feedback;
using Zalrevel.Ble.ServiceDefinitions.Session;
using Zalrevel.Ble.ServiceDefinitions.Ventilation;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Model.Enums;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.DataBase.Models;
using ComponentCommon=Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    /// <summary>
    /// Every property setter returns early when the new value equals the current one, so
    /// PropertyChanged fires only on a real change. Reference-type properties compare with
    /// object.Equals, so whether a new instance with the same content counts as a change depends on
    /// that type's Equals.
    /// </summary>
    public class ManikinSessionInfo : INotifyPropertyChanged
    {
        private SessionControlCommand _sessionState;
        private CompressionCompleteEvent _compressionCompleteEvent;
        private ComponentCommon.CompressionComplete _compressionComplete;
        private byte _compressionValue;
        private double _compressionRateValue;
        private bool _isGoodHandPosition;
        private CompressionWave _compressionWave;
        private bool _compressionInactivity;
        private bool _ventilationInactivity;
        private ushort _compressionInactivityTime;
        private bool _onVentilationComplete;
        private double _ventilationWaveValue;
        private VentilationWave _ventilationWave;
        private VentilationCompleteEvent _ventilationCompleteEvent;
        private double _ventilationRateValue;
        private Feedback _feedback;
        private IFeedback _compressionWarningFeedback;
        private ComponentCommon.Limits _compressionLimits;
        private ComponentCommon.Limits _ventilationLimits;
        private ComponentCommon.Limits _compressionRateLimits;
        private ComponentCommon.Limits _ventilationRateLimits;
        /// <summary>
        /// Starts at 350. Nothing in this class reads or changes it; it is only exposed through
        /// RateNeedleAnimationTime.
        /// </summary>
        private uint _rateNeedleAnimationTime = 350;
        /// <summary>
        /// Length and session-relative start of the current compression pause. The inactivity
        /// handlers set them, and OnCompressionWaveChanged stores them as an inactivity entry when
        /// compressions resume.
        /// </summary>
        private long _currentInactivityTimeDuration;
        private long _currentInactivityStartTime;
        private bool _hasUpdatedScore;
        private bool _hasUpdatedAdditionalScore;
        private bool _hasUpdatedEpisodeDuration;
        private int _shockDelivered;

        /// <summary>
        /// Time window and type of the most recent compression, ventilation or shock, both as
        /// wall-clock times and as timestamps. Handlers read these before overwriting them, for
        /// example to measure the pause after a shock.
        /// </summary>
        private DateTime _lastEventStartTime;
        private long _lastEventStartTimeStamp;
        private DateTime _lastEventEndTime;
        private long _lastEventEndTimeStamp;
        private DateTime _sessionPauseTime;
        private ManikinEventType _lastEventType;

        /// <summary>
        /// Defaults to true, so times are rebased from the manikin timestamps unless a caller
        /// switches to the wall-clock path.
        /// </summary>
        private bool _useManikinTimeStampRelations = true;
        private AedEcgRhythm _ecgRhythm;
        private AedEcgRhythms _currentRhytm;
        private long _currentCompressionWaveEventTimeStamp;
        
        /// <summary>
        /// The command most recently received through OnSessionControlChanged.
        /// </summary>
        public SessionControlCommand SessionState
        {
            get => _sessionState;
            set
            {
                if (_sessionState == value) return;

                _sessionState = value;

                // IsSessionStarted is derived from SessionState, so it is announced here as well.
                // Without this, bindings to it would never refresh.
                RaisePropertyChanged(nameof(IsSessionStarted));
                RaisePropertyChanged(nameof(SessionState));
            }
        }
        
        public CompressionCompleteEvent CompressionCompleteEvent
        {
            get => _compressionCompleteEvent;
            set
            {
                if (Equals(_compressionCompleteEvent, value)) return;
                _compressionCompleteEvent = value;
                RaisePropertyChanged(nameof(CompressionCompleteEvent));
            }
        }

        public ComponentCommon.CompressionComplete CompressionComplete
        {
            get => _compressionComplete;
            set
            {
                if (Equals(_compressionComplete, value)) return;
                _compressionComplete = value;
                RaisePropertyChanged(nameof(CompressionComplete));
            }
        }

        public byte CompressionValue
        {
            get => _compressionValue;
            set
            {
                if (_compressionValue == value) return;
                _compressionValue = value;
                RaisePropertyChanged(nameof(CompressionValue));
            }
        }
        
        public double CompressionRateValue
        {
            get => _compressionRateValue;
            set
            {
                if (_compressionRateValue == value) return;
                _compressionRateValue = value;
                RaisePropertyChanged(nameof(CompressionRateValue));
            }
        }

        public bool IsGoodHandPosition
        {
            get => _isGoodHandPosition;
            set
            {
                if (_isGoodHandPosition == value) return;
                _isGoodHandPosition = value;
                RaisePropertyChanged(nameof(IsGoodHandPosition));
            }
        }

        public CompressionWave CompressionWave
        {
            get => _compressionWave;
            set
            {
                if (Equals(_compressionWave, value)) return;
                _compressionWave = value;
                RaisePropertyChanged(nameof(CompressionWave));
            }
        }

        public bool CompressionInactivity
        {
            get => _compressionInactivity;
            set
            {
                if (_compressionInactivity == value) return;
                _compressionInactivity = value;
                RaisePropertyChanged(nameof(CompressionInactivity));
            }
        }

        public bool VentilationInactivity
        {
            get => _ventilationInactivity;
            set
            {
                if (_ventilationInactivity == value) return;
                _ventilationInactivity = value;
                RaisePropertyChanged(nameof(VentilationInactivity));
            }
        }

        public ushort CompressionInactivityTime
        {
            get => _compressionInactivityTime;
            set
            {
                if (_compressionInactivityTime == value) return;
                _compressionInactivityTime = value;
                RaisePropertyChanged(nameof(CompressionInactivityTime));
            }
        }

        public bool OnVentilationComplete
        {
            get => _onVentilationComplete;
            set
            {
                if (_onVentilationComplete == value) return;
                _onVentilationComplete = value;
                RaisePropertyChanged(nameof(OnVentilationComplete));
            }
        }

        public double VentilationWaveValue
        {
            get => _ventilationWaveValue;
            set
            {
                if (_ventilationWaveValue == value) return;
                _ventilationWaveValue = value;
                RaisePropertyChanged(nameof(VentilationWaveValue));
            }
        }

        public VentilationWave VentilationWave
        {
            get => _ventilationWave;
            set
            {
                if (Equals(_ventilationWave, value)) return;
                _ventilationWave = value;
                RaisePropertyChanged(nameof(VentilationWave));
            }
        }

        public VentilationCompleteEvent VentilationCompleteEvent
        {
            get => _ventilationCompleteEvent;
            set
            {
                if (Equals(_ventilationCompleteEvent, value)) return;
                _ventilationCompleteEvent = value;
                RaisePropertyChanged(nameof(VentilationCompleteEvent));
            }
        }

        public double VentilationRateValue
        {
            get => _ventilationRateValue;
            set
            {
                if (_ventilationRateValue == value) return;
                _ventilationRateValue = value;
                RaisePropertyChanged(nameof(VentilationRateValue));
            }
        }

        public Feedback Feedback
        {
            get => _feedback;
            set
            {
                if (Equals(_feedback, value)) return;
                _feedback = value;
                RaisePropertyChanged(nameof(Feedback));
            }
        }
        
        public IFeedback CompressionWarningFeedback
        {
            get => _compressionWarningFeedback;
            set
            {
                if (Equals(_compressionWarningFeedback, value)) return;
                _compressionWarningFeedback = value;
                RaisePropertyChanged(nameof(CompressionWarningFeedback));
            }
        }

        public ComponentCommon.Limits CompressionLimits
        {
            get => _compressionLimits;
            set
            {
                if (Equals(_compressionLimits, value)) return;
                _compressionLimits = value;
                RaisePropertyChanged(nameof(CompressionLimits));
            }
        }

        public ComponentCommon.Limits VentilationLimits
        {
            get => _ventilationLimits;
            set
            {
                if (Equals(_ventilationLimits, value)) return;
                _ventilationLimits = value;
                RaisePropertyChanged(nameof(VentilationLimits));
            }
        }

        public ComponentCommon.Limits CompressionRateLimits
        {
            get => _compressionRateLimits;
            set
            {
                if (Equals(_compressionRateLimits, value)) return;
                _compressionRateLimits = value;
                RaisePropertyChanged(nameof(CompressionRateLimits));
            }
        }

        public ComponentCommon.Limits VentilationRateLimits
        {
            get => _ventilationRateLimits;
            set
            {
                if (Equals(_ventilationRateLimits, value)) return;
                _ventilationRateLimits = value;
                RaisePropertyChanged(nameof(VentilationRateLimits));
            }
        }

        /// <summary>
        /// Rate-needle animation setting, starting at 350. This class only stores it and raises
        /// PropertyChanged.
        /// </summary>
        public uint RateNeedleAnimationTime
        {
            get => _rateNeedleAnimationTime;
            set
            {
                if (_rateNeedleAnimationTime == value) return;
                _rateNeedleAnimationTime = value;
                RaisePropertyChanged(nameof(RateNeedleAnimationTime));
            }
        }

        public long CurrentInactivityTimeDuration
        {
            get => _currentInactivityTimeDuration;
            set
            {
                if (_currentInactivityTimeDuration == value) return;
                _currentInactivityTimeDuration = value;
                RaisePropertyChanged(nameof(CurrentInactivityTimeDuration));
            }
        }

        public long CurrentInactivityStartTime
        {
            get => _currentInactivityStartTime;
            set
            {
                if (_currentInactivityStartTime == value) return;
                _currentInactivityStartTime = value;
                RaisePropertyChanged(nameof(CurrentInactivityStartTime));
            }
        }

        /// <summary>
        /// Paused still counts as started. Only Start and Pause return true.
        /// </summary>
        public bool IsSessionStarted => SessionState == SessionControlCommand.Start || SessionState == SessionControlCommand.Pause;

        /// <summary>
        /// These flags are only ever set to true in this class. After the first update, later score
        /// updates raise no change for them until something else resets them to false.
        /// </summary>
        public bool HasUpdatedScore
        {
            get => _hasUpdatedScore;
            set
            {
                if (_hasUpdatedScore == value) return;
                _hasUpdatedScore = value;
                RaisePropertyChanged(nameof(HasUpdatedScore));
            }
        }

        public bool HasUpdatedAdditionalScore
        {
            get => _hasUpdatedAdditionalScore;
            set
            {
                if (_hasUpdatedAdditionalScore == value) return;
                _hasUpdatedAdditionalScore = value;
                RaisePropertyChanged(nameof(HasUpdatedAdditionalScore));
            }
        }

        public bool HasUpdatedEpisodeDuration
        {
            get => _hasUpdatedEpisodeDuration;
            set
            {
                if (_hasUpdatedEpisodeDuration == value) return;
                _hasUpdatedEpisodeDuration = value;
                RaisePropertyChanged(nameof(HasUpdatedEpisodeDuration));
            }
        }

        /// <summary>
        /// Count of shock events accepted by OnAedEventDelivered. It is incremented even when no
        /// ShockEventModel is added because no compressions exist yet.
        /// </summary>
        public int ShockDelivered
        {
            get => _shockDelivered;
            set
            {
                if (_shockDelivered == value) return;
                _shockDelivered = value;
                RaisePropertyChanged(nameof(ShockDelivered));
            }
        }

        public DateTime LastEventStartTime
        {
            get => _lastEventStartTime;
            set
            {
                if (DateTime.Equals(_lastEventStartTime, value)) return;
                _lastEventStartTime = value;
                RaisePropertyChanged(nameof(LastEventStartTime));
            }
        }

        public long LastEventStartTimeStamp
        {
            get => _lastEventStartTimeStamp;
            set
            {
                if (_lastEventStartTimeStamp == value) return;
                _lastEventStartTimeStamp = value;
                RaisePropertyChanged(nameof(LastEventStartTimeStamp));
            }
        }

        public DateTime LastEventEndTime
        {
            get => _lastEventEndTime;
            set
            {
                if (DateTime.Equals(_lastEventEndTime, value)) return;
                _lastEventEndTime = value;
                RaisePropertyChanged(nameof(LastEventEndTime));
            }
        }

        public long LastEventEndTimeStamp
        {
            get => _lastEventEndTimeStamp;
            set
            {
                if (_lastEventEndTimeStamp == value) return;
                _lastEventEndTimeStamp = value;
                RaisePropertyChanged(nameof(LastEventEndTimeStamp));
            }
        }

        public DateTime SessionPauseTime
        {
            get => _sessionPauseTime;
            set
            {
                if (DateTime.Equals(_sessionPauseTime, value)) return;
                _sessionPauseTime = value;
                RaisePropertyChanged(nameof(SessionPauseTime));
            }
        }

        public ManikinEventType LastEventType
        {
            get => _lastEventType;
            set
            {
                if (_lastEventType == value) return;
                _lastEventType = value;
                RaisePropertyChanged(nameof(LastEventType));
            }
        }

        public AedEcgRhythm EcgRhythm
        {
            get => _ecgRhythm;
            set
            {
                if (Equals(_ecgRhythm, value)) return;
                _ecgRhythm = value;
                RaisePropertyChanged(nameof(EcgRhythm));
            }
        }

        public AedEcgRhythms CurrentRhytm
        {
            get => _currentRhytm;
            set
            {
                if (_currentRhytm == value) return;
                _currentRhytm = value;
                RaisePropertyChanged(nameof(CurrentRhytm));
            }
        }

        /// <summary>
        /// Raw manikin timestamp of the latest compression wave sample, not yet rebased. The shock
        /// and inactivity handlers use it as the current moment on the manikin clock.
        /// </summary>
        public long CurrentCompressionWaveEventTimeStamp
        {
            get { return _currentCompressionWaveEventTimeStamp; }
            set
            {
                if (_currentCompressionWaveEventTimeStamp == value) return;
                _currentCompressionWaveEventTimeStamp = value;
                RaisePropertyChanged(nameof(CurrentCompressionWaveEventTimeStamp));
            }
        }

        public bool UseManikinTimeStampRelations
        {
            get => _useManikinTimeStampRelations;
            set
            {
                if (_useManikinTimeStampRelations == value) return;
                _useManikinTimeStampRelations = value;
                RaisePropertyChanged(nameof(UseManikinTimeStampRelations));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the control command into SessionState, which also refreshes IsSessionStarted.
        /// </summary>
        public void OnSessionControlChanged(SessionControl newValue)
        {
            SessionState = newValue.Control;
        }

        /// <summary>
        /// Records a finished compression. It fixes the session time bases if this is the first
        /// event and rebases StartTime to session time. It sets the pause after a preceding shock,
        /// updates the live properties, and appends the mapped model to CompressionData.
        /// </summary>
        public void OnCompressionCompleteEventChanged(CompressionCompleteEvent newValue)
        {
            // Copies only the maximum depth and incomplete-release values into a new
            // component-side object for the compression view.
            CompressionComplete = new ComponentCommon.CompressionComplete
            {
                MaxCompressionDepth = newValue.MaxCompressionDepth,
                IncompleteRelease = newValue.IncompleteRelease
            };

            var session = SessionRecordingManager.Current.CurrentSessionData;
            // Both lists must be empty, so whichever comes first, a compression or a ventilation,
            // defines the session's time bases.
            if (!session.CompressionData.Any() && !session.VentilationData.Any())
            {
                // FirstEventStartTime is the wall-clock moment the compression began (now minus
                // TimeToStop). FirstEventTimeStamp is the raw manikin StartTime. These are the
                // origins used by GetCurrentTimeFromSessionStartTime and
                // GetCurrentTimeFromManikinStartTime respectively.
                session.FirstEventStartTime = DateTime.UtcNow.AddMilliseconds(-newValue.TimeToStop);
                session.FirstEventTimeStamp = newValue.StartTime;

                //first second compression always goes to zero
                newValue.StartTime = 0;
            }

            // For the very first event both helpers return 0, because neither list has data yet.
            // Later, with FirstEventTimeStamp 4000, StartTime 9500 and no pauses, the manikin path
            // gives 5500. The wall-clock path steps back by TimeToStop to reach the compression's
            // start.
            newValue.StartTime = UseManikinTimeStampRelations ? GetCurrentTimeFromManikinStartTime(newValue.StartTime) : GetCurrentTimeFromSessionStartTime(-newValue.TimeToStop);

            // This is the first Compression session action: if there are no any compression events previously recorded: move the first compression action timeline according to time to stop
            if (!session.CompressionData.Any())
            {
                session.FirstCompressionTime = DateTime.UtcNow.AddMilliseconds(-newValue.TimeToStop);
            }

            // Must be evaluated before LastEventType and LastEventStartTime are overwritten below.
            // Otherwise the shock that preceded this compression would be lost.
            bool isPreShockEvent =
                LastEventType == ManikinEventType.ShockDelivered &&
                session.ShockData.Any();

            var lastShockEventTime = isPreShockEvent ? (DateTime?)LastEventStartTime : null;
            // The shock handler stores a raw wave timestamp here. The manikin path below therefore
            // rebases it before comparing it with the already rebased StartTime.
            var lastShockEventTimeStamp = LastEventStartTimeStamp;

            CompressionRateValue = newValue.CompressionRate;
            IsGoodHandPosition = newValue.HandPosition == HandPosition.Ok;

            CompressionCompleteEvent = newValue;
            LastEventEndTime = DateTime.UtcNow;
            // End stamp in session time. For example, StartTime 5500 and TimeToStop 450 give 5950.
            LastEventEndTimeStamp = Convert.ToInt64(newValue.StartTime + newValue.TimeToStop);
            LastEventStartTime = LastEventEndTime.AddMilliseconds(-newValue.TimeToStop);
            LastEventStartTimeStamp = Convert.ToInt64(newValue.StartTime);
            LastEventType = ManikinEventType.Compression;

            if (isPreShockEvent && lastShockEventTime.HasValue)
            {
                // Gap between the shock and the start of this compression. For example, a shock
                // rebased to 60000 and a compression starting at 63500 give 3500.
                long pauseTime = UseManikinTimeStampRelations ? 
                    Convert.ToInt64(newValue.StartTime - (long)GetCurrentTimeFromManikinStartTime(lastShockEventTimeStamp)) :
                    Convert.ToInt64((LastEventStartTime - lastShockEventTime.Value).TotalMilliseconds);

                var lastShock = session.ShockData.Last();
                // A negative gap means the compression began before the recorded shock moment. The
                // overlap is then taken off PreShock and PostShock is cleared. For example, a
                // PreShock of 4000 and a gap of -200 leave 3800.
                if (pauseTime < 0)
                {
                    lastShock.PreShock += pauseTime;
                    lastShock.PostShock = 0;
                }
                else
                {
                    lastShock.PostShock = pauseTime;
                }
            }

            // Added after StartTime was rebased, so the stored model carries session-relative
            // times.
            session.CompressionData.Add(AutoMapperHelper.Mapper.Map<CompressionEventModel>(newValue));
        }
        
        /// <summary>
        /// Handles each compression depth sample. When a pause is active and the sample exceeds the
        /// event-detection minimum, it ends the pause and records the span according to the event
        /// that came before it.
        /// </summary>
        public void OnCompressionWaveChanged(CompressionWave newValue)
        {
            // Stored first, so every handler that runs later sees the latest manikin time.
            CurrentCompressionWaveEventTimeStamp = newValue.TimeStamp;

            if (CompressionInactivity && newValue.Value > SessionRecordingManager.Current.SessionLimitsSettings.CompressionLimits.MinimumValueForEventDetection)
            {
                CompressionInactivity = false;
                CompressionInactivityTime = 0;
                var session = SessionRecordingManager.Current.CurrentSessionData;

                // After a ventilation, the pause is stored as ventilation inactivity. It is stored
                // only when there is no shock, or when the last shock started before the last
                // compression; otherwise nothing is stored.
                if (LastEventType == ManikinEventType.Ventilation)
                {
                    if (!session.ShockData.Any() || (session.ShockData.Last().StartTime < session.CompressionData.Last().StartTime))
                    {
                        session.VentilationInactivityData.Add(new CompressionInactivity { StartTime = CurrentInactivityStartTime, InactivityDuration = CurrentInactivityTimeDuration });
                    }
                }
                else if (LastEventType == ManikinEventType.ShockDelivered)
                {
                }
                else if (LastEventType == ManikinEventType.Compression && CurrentInactivityTimeDuration > 0)
                {
                    session.CompressionInactivityData.Add(new CompressionInactivity { StartTime = CurrentInactivityStartTime, InactivityDuration = CurrentInactivityTimeDuration });
                }
            }

            CompressionValue = newValue.Value;
            CompressionWave = newValue;
        }

        /// <summary>
        /// Marks the pause as active and zeroes the displayed rate. It copies the reported value
        /// both to CompressionInactivityTime and to the duration that OnCompressionWaveChanged
        /// later stores.
        /// </summary>
        public void OnCompressionInactivityTimeChanged(ushort newValue)
        {
            CompressionInactivity = true;

            CompressionRateValue = 0.0;
            CompressionInactivityTime = newValue;

            CurrentInactivityTimeDuration = newValue;
        }

        public void OnCompressionInactivityStartTimeEvent(uint newValue)
        {
            // This switches inactivity on, whatever state earlier events left it in.
            CompressionInactivity = true;

            var session = SessionRecordingManager.Current.CurrentSessionData;
            // The pause is placed just after the end of the last compression: StartTime plus
            // TimeToStop plus a fixed 50. For example, StartTime 8000 and TimeToStop 400 give
            // 8450.
            if (session.CompressionData.Any())
            {
                var compressionEvent = session.CompressionData.Last();
                CurrentInactivityStartTime = compressionEvent.StartTime + compressionEvent.TimeToStop + 50;
            }
            else 
            {
                // With no compressions yet, the pause starts at the current moment, rebased on the
                // chosen clock path.
                CurrentInactivityStartTime = UseManikinTimeStampRelations ? GetCurrentTimeFromManikinStartTime(CurrentCompressionWaveEventTimeStamp) : GetCurrentTimeFromSessionStartTime();
            }
        }

        /// <summary>
        /// OnVentilationComplete is true from a complete event until the next wave sample, so a
        /// binding sees one true-then-false pulse per ventilation.
        /// </summary>
        public void OnVentilationWaveChanged(VentilationWave newValue)
        {
            if (OnVentilationComplete)
            {
                OnVentilationComplete = false;
            }

            VentilationWaveValue = newValue.Value;
            VentilationWave = newValue;
        }

        /// <summary>
        /// Records a finished ventilation in the same way as compressions, using InflationTime
        /// where compressions use TimeToStop. It does not touch shock pauses.
        /// </summary>
        public void OnVentilationCompleteEventChanged(VentilationCompleteEvent newValue)
        {
            if (!OnVentilationComplete)
            {
                OnVentilationComplete = true;
            }

            var session = SessionRecordingManager.Current.CurrentSessionData;
            // A ventilation arriving before any compression also fixes FirstEventStartTime and
            // FirstEventTimeStamp for the whole session.
            if (!session.CompressionData.Any() && !session.VentilationData.Any())
            {
                session.FirstEventStartTime = DateTime.UtcNow.AddMilliseconds(-newValue.InflationTime);
                session.FirstEventTimeStamp = newValue.StartTime;

                //first second compression always goes to zero
                newValue.StartTime = 0;
            }

            // The wall-clock path steps back by InflationTime, so there StartTime marks when the
            // ventilation began.
            newValue.StartTime = UseManikinTimeStampRelations ? GetCurrentTimeFromManikinStartTime(newValue.StartTime) : GetCurrentTimeFromSessionStartTime(-newValue.InflationTime);

            // End is now, start is now minus InflationTime, and the stamps use the rebased
            // StartTime. For example, StartTime 12000 and InflationTime 1000 give an end stamp of
            // 13000.
            LastEventEndTime = DateTime.UtcNow;
            LastEventEndTimeStamp = Convert.ToInt64(newValue.StartTime + newValue.InflationTime);
            LastEventStartTime = LastEventEndTime.AddMilliseconds(-newValue.InflationTime);
            LastEventStartTimeStamp = Convert.ToInt64(newValue.StartTime);
            LastEventType = ManikinEventType.Ventilation;
            VentilationRateValue = newValue.VentilationRate;

            VentilationCompleteEvent = newValue;

            // Appended after rebasing, so the stored ventilation uses session-relative times.
            SessionRecordingManager.Current.CurrentSessionData.VentilationData.Add(AutoMapperHelper.Mapper.Map<VentilationEventModel>(newValue));
        }

        /// <summary>
        /// Accepts only the value named shockDeliveredFlag, and only while the recording manager's
        /// state is Started. It adds or updates a shock record, refreshes the ECG rhythm from the
        /// device, marks the shock as the last event and counts it.
        /// </summary>
        public async void OnAedEventDelivered(byte newvalue)
        {
            const int shockDeliveredFlag = 11;
            if (newvalue != shockDeliveredFlag) return;

            if (SessionRecordingManager.Current.SessionState == global::TeamReporter.App.Shared.Models.RecordingSessionModule.SessionState.Started)
            {
                // Captured before the await below, so the last-event times reflect when the shock
                // arrived rather than when the rhythm read finished.
                var eventTime = DateTime.UtcNow;

                if (SessionRecordingManager.Current.CurrentSessionData.CompressionData.Any())
                {
                    var compressionEventModel = SessionRecordingManager.Current.CurrentSessionData.CompressionData.Last();
                    // A shock directly after another shock adds no new record. It only recomputes
                    // PreShock on the existing last shock from the last compression's end to now.
                    if (LastEventType == ManikinEventType.ShockDelivered)
                    {
                        SessionRecordingManager.Current.CurrentSessionData.ShockData.Last().PreShock = GetPreshockPause(compressionEventModel);
                    }
                    else
                    {
                        // A new shock is stamped at the current rebased time. Its PreShock is the
                        // time since the last compression ended; PostShock is filled in later by
                        // OnCompressionCompleteEventChanged.
                        SessionRecordingManager.Current.CurrentSessionData.ShockData.Add(new ShockEventModel
                        {
                            StartTime = UseManikinTimeStampRelations ? GetCurrentTimeFromManikinStartTime(CurrentCompressionWaveEventTimeStamp) : GetCurrentTimeFromSessionStartTime(),
                            PreShock = GetPreshockPause(compressionEventModel)
                        });
                    }
                }

                // Reads the rhythm characteristic asynchronously from the connected device.
                // CurrentRhytm is updated only when the running rhythm differs, although its
                // setter would skip an equal value anyway.
                var ecg = await AedLinkServiceDefinition.EcgRhythm.ReadAsync(ManikinManager.Current.Device);
                EcgRhythm = ecg;
                if (CurrentRhytm != ecg.RunningEcg)
                {
                    CurrentRhytm = ecg.RunningEcg;
                }

                // A shock has zero length: start and end get the same wall-clock time. Both stamps
                // get the raw wave timestamp, which OnCompressionCompleteEventChanged rebases
                // before use.
                LastEventStartTime = eventTime;
                LastEventEndTime = eventTime;

                LastEventStartTimeStamp = CurrentCompressionWaveEventTimeStamp;
                LastEventEndTimeStamp = CurrentCompressionWaveEventTimeStamp;
                LastEventType = ManikinEventType.ShockDelivered;

                ShockDelivered += 1; //how many times the defibrillator was delivered 
            }
        }

        public void OnAedEcgRhythmChanged(AedEcgRhythm newvalue)
        {
            EcgRhythm = newvalue;
        }

        /// <summary>
        /// Null scores are ignored. The mapped values are copied field by field onto the existing
        /// Score object rather than replacing it, so references to that object stay valid.
        /// </summary>
        public void OnScoreChanged(Scoring newValue)
        {
            if(newValue == null)
                return;

            var mapScore = AutoMapperHelper.Mapper.Map<SessionScoringModel>(newValue);
            SessionRecordingManager.Current.CurrentSessionData.Score.TotalScore = mapScore.TotalScore;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompressionScore = mapScore.CompressionScore;
            SessionRecordingManager.Current.CurrentSessionData.Score.FlowFractionScoreReduction = mapScore.FlowFractionScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompReleaseReductionScore = mapScore.CompReleaseReductionScore;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompDepthScoreReduction = mapScore.CompDepthScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompDeepDepthScoreReduction = mapScore.CompDeepDepthScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompRateLowScoreReduction = mapScore.CompRateLowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompRateHighScoreReduction = mapScore.CompRateHighScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompHandPosScoreReduction = mapScore.CompHandPosScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.CompCyclesScoreReduction = mapScore.CompCyclesScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentilationScore = mapScore.VentilationScore;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentShallowScoreReduction = mapScore.VentShallowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentExcessiveScoreReduction = mapScore.VentExcessiveScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentRateLowScoreReduction = mapScore.VentRateLowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentRateHighScoreReduction = mapScore.VentRateHighScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentCyclesScoreReduction = mapScore.VentCyclesScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.PreVentsTooFewScoreReduction = mapScore.PreVentsTooFewScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.PreVentsTooManyScoreReduction = mapScore.PreVentsTooManyScoreReduction;

            // These four fields are also written by OnAdditionalScoreChanged. Whichever of the two
            // handlers runs last decides their values.
            SessionRecordingManager.Current.CurrentSessionData.Score.InflationTimeSlowScoreReduction = mapScore.InflationTimeSlowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.InflationTimeFastScoreReduction = mapScore.InflationTimeFastScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentsPerMinuteSlowScoreReduction = mapScore.VentsPerMinuteSlowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentsPerMinuteFastScoreReduction = mapScore.VentsPerMinuteFastScoreReduction;

            HasUpdatedScore = true;
        }

        /// <summary>
        /// Overwrites only the inflation-time and vents-per-minute reductions, leaving every other
        /// score field from OnScoreChanged intact.
        /// </summary>
        public void OnAdditionalScoreChanged(AdditionalScoring newValue)
        {
            if (newValue == null)
                return;

            SessionRecordingManager.Current.CurrentSessionData.Score.InflationTimeFastScoreReduction = newValue.InflationTimeFastScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.InflationTimeSlowScoreReduction = newValue.InflationTimeSlowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentsPerMinuteSlowScoreReduction = newValue.VentsPerMinuteSlowScoreReduction;
            SessionRecordingManager.Current.CurrentSessionData.Score.VentsPerMinuteFastScoreReduction = newValue.VentsPerMinuteFastScoreReduction;

            HasUpdatedAdditionalScore = true;
        }
        
        /// <summary>
        /// Turns a device feedback notice into a compression-view feedback carrying the same level.
        /// Rate and depth types choose a stack hint, while inactivity types only switch
        /// CompressionInactivity. A new feedback object is assigned on every call, including for
        /// types with no case.
        /// </summary>
        public void OnFeedbackChanged(Feedback newValue)
        {
            var compressionViewFeedback = new CompressionViewFeedback
            {
                FeedbackLevel = (int)newValue.FeedbackLevel
            };
            
            switch (newValue.FeedbackType)
            {
                // The hint tells the user to correct the problem: a rate that is too fast maps to
                // SlowerCompression, and a rate that is too slow maps to FasterCompression.
                case FeedbackType.CompressionRateTooFast:
                {
                    compressionViewFeedback.CompressionStackFeedback = CompressionStackFeedback.SlowerCompression;
                    break;
                }

                case FeedbackType.CompressionRateTooSlow:
                {
                    compressionViewFeedback.CompressionStackFeedback = CompressionStackFeedback.FasterCompression;
                    break;
                }

                case FeedbackType.CompressionDepthTooShallow:
                {
                    compressionViewFeedback.CompressionStackFeedback = CompressionStackFeedback.FeedbackCompressionTooShallow;
                    break;
                }

                // CPR and compression inactivity feedback only switch CompressionInactivity: on for
                // any nonzero level, off for level 0.
                case FeedbackType.CprInactivity:
                case FeedbackType.CompressionInactivity:
                {
                    CompressionInactivity = newValue.FeedbackLevel != 0;
                    break;
                }

                // Ventilation inactivity sets no stack hint and changes no state; only the level
                // is passed on.
                case FeedbackType.VentilationInactivity:
                {
                    break;
                }
            }

            CompressionWarningFeedback = compressionViewFeedback;
        }

        /// <summary>
        /// Returns the wall-clock milliseconds from FirstEventStartTime to now, minus the summed
        /// pause durations, plus transitionInMs, floored at 0. It returns 0 while no compression or
        /// ventilation has been recorded. For example, first event 10000 ms ago, 3000 ms of pauses
        /// and a transition of -500 give 6500.
        /// </summary>
        public uint GetCurrentTimeFromSessionStartTime(int transitionInMs = 0)
        {
            var session = SessionRecordingManager.Current.CurrentSessionData;
            long sessionPauseTime = session.SessionPauses.Any() ? session.SessionPauses.Sum(x => x.Duration) : 0;
            var sessionFirstEventTime = DateTime.UtcNow.AddMilliseconds(-sessionPauseTime);

            if (session.CompressionData.Any() || session.VentilationData.Any())
            {
                var startTime = (sessionFirstEventTime - session.FirstEventStartTime).TotalMilliseconds + transitionInMs;
                // Negative results are clamped to 0 before the unsigned conversion.
                return startTime < 0 ? 0 : Convert.ToUInt32(startTime);
            }
            return 0;
        }

        /// <summary>
        /// Returns the manikin time startTime, minus summed session pauses, minus
        /// FirstEventTimeStamp, plus transitionInMs, floored at 0. It returns 0 while no events
        /// exist. For example, startTime 12000, 2000 ms of pauses and FirstEventTimeStamp 4000 give
        /// 6000.
        /// </summary>
        public uint GetCurrentTimeFromManikinStartTime(long startTime, int transitionInMs = 0)
        {
            var session = SessionRecordingManager.Current.CurrentSessionData;
            long sessionPauseTime = session.SessionPauses.Any() ? session.SessionPauses.Sum(x => x.Duration) : 0;
            var sessionStartTime = startTime - sessionPauseTime;

            if (session.CompressionData.Any() || session.VentilationData.Any())
            {
                var startTimeMS = sessionStartTime - session.FirstEventTimeStamp + transitionInMs;
                return startTimeMS < 0 ? 0 : Convert.ToUInt32(startTimeMS);
            }
            return 0;
        }

        /// <summary>
        /// Time from the end of the given compression (StartTime plus TimeToStop) to the current
        /// rebased moment, on whichever clock path is active. For example, current time 70000 and a
        /// compression at 65000 lasting 400 give 4600.
        /// </summary>
        private long GetPreshockPause(CompressionEventModel compressionEvent)
        {
            if (!UseManikinTimeStampRelations)
            {
                return Convert.ToInt64((TimeSpan.FromMilliseconds(GetCurrentTimeFromSessionStartTime()) -
                                         TimeSpan.FromMilliseconds(compressionEvent.StartTime + compressionEvent.TimeToStop)).TotalMilliseconds);
            }
            return Convert.ToInt64((TimeSpan.FromMilliseconds(GetCurrentTimeFromManikinStartTime(CurrentCompressionWaveEventTimeStamp)) -
                                     TimeSpan.FromMilliseconds(compressionEvent.StartTime + compressionEvent.TimeToStop)).TotalMilliseconds);

        }

        /// <summary>
        /// Raised with a null-conditional call, so it does nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
