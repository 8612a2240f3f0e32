/*
 * Runs the camera setup and recording screen of a training session. A button press starts a
 * ten-second countdown, then the manikin session, the video recording and a once-per-second
 * session timer. A later press, the session timer reaching zero, or a discard ends the recording.
 * CameraState moves from Preview to TimerView to RecordingVideo, then to FinishRecording and
 * VideoPreparing on a normal finish, to AbortRecording on discard, or back to Preview if the
 * countdown is closed. The timers, audio players and bindable properties are shared between
 * command handlers and timer callbacks, while session data lives in
 * SessionRecordingManager.Current and ManikinManager.Current. After a finished session with
 * performance data, statistics are computed, sent to analytics and saved, and the debrief page
 * opens.
 */
using Autofac;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using Zalrevel.Events.Models.Common;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Extensions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Improvement.Abstractions;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Shock;
using MediaManager;
using Plugin.SimpleAudioPlayer;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using Xamarin.Forms;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Localization.ConnectionModule;
using TeamReporter.App.Shared.Localization.RecordingSessionModule;
using TeamReporter.App.Shared.Localization.SetupCameraModule;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using TeamReporter.App.Shared.Views.Pages.RecordingSessionModule;
using TeamReporter.DataBase.Models;

namespace TeamReporter.App.Shared.ViewModels.SetupCameraModule
{
    public partial class SetupCameraViewModel : BaseViewModel
    {
        /// <summary>
        /// Resolved from the Autofac container in the constructor and used for the discard
        /// confirmation and the no-performance alert.
        /// </summary>
        private readonly IAlertDialogService alertDialogService;

        /// <summary>
        /// InitializeTimerCounters sets this to count down or count up, and it is invoked on each
        /// session timer tick while the session state is Started. If SessionTime matches neither
        /// case it keeps its previous value, which is null on first use.
        /// </summary>
        private Action sessionTimerCallback;

        /// <summary>
        /// Ticks once a second into CountdownSessionCallback. StartTimerAsync resolves when the
        /// countdown ends: SkipTimer ends it with true and CloseTimer with false.
        /// </summary>
        private AsyncTimer countdownTimer;
        /// <summary>
        /// A new instance is created by each StartSessionTimer call. It is stopped when the
        /// count-down reaches zero, when the user stops recording, or when IsRecording turns false.
        /// </summary>
        private MicroTimer sessionTimer;

        /// <summary>
        /// Both players are loaded once in the constructor from embedded wav resources. StopSound
        /// stops the countdown sound when the countdown is skipped or closed.
        /// </summary>
        private ISimpleAudioPlayer countDownAudio;
        private ISimpleAudioPlayer finishSessionAudio;

        public ICommand StartStopRecordingCommand { get; }
        public ICommand SkipTimerCommand { get; }
        public ICommand CloseTimerCommand { get; }
        public ICommand EndSessionCommand { get; }
        public ICommand LikeEventCommand { get; }
        public ICommand DislikeEventCommand { get; }

        /// <summary>
        /// Backing field for the command that starts (argument true) or stops (argument false) the
        /// video recording.
        /// </summary>
        private ICommand startStopRecordingVideoCommand;

        /// <summary>
        /// Must hold a command before recording starts, because StartStopRecording, FinishRecording
        /// and DiscardSessionAsync call Execute on it with no null check. The setter raises a
        /// change notification only when the value differs.
        /// </summary>
        public ICommand StartStopRecordingVideoCommand
        {
            get => startStopRecordingVideoCommand;
            set
            {
                if (Equals(startStopRecordingVideoCommand, value))
                {
                    return;
                }

                startStopRecordingVideoCommand = value;
                OnPropertyChanged();
            }
        }

        private bool isRecordButtonChecked;

        /// <summary>
        /// StartStopRecording reads this to decide whether a press starts the countdown (checked)
        /// or stops the recording (unchecked). The handlers also set it to restore or clear the
        /// button state.
        /// </summary>
        public bool IsRecordButtonChecked
        {
            get => isRecordButtonChecked;
            set
            {
                if (isRecordButtonChecked == value)
                {
                    return;
                }

                isRecordButtonChecked = value;
                OnPropertyChanged();
            }
        }

        private bool _isRecording;

        /// <summary>
        /// Polled by the session timer tick handler, which stops the timer once this turns false.
        /// </summary>
        public bool IsRecording
        {
            get => _isRecording;
            set
            {
                if (_isRecording == value)
                {
                    return;
                }

                _isRecording = value;
                OnPropertyChanged();
            }
        }


        private bool timerIsCanceled;

        public bool TimerIsCanceled
        {
            get => timerIsCanceled;
            set
            {
                if (timerIsCanceled == value)
                {
                    return;
                }

                timerIsCanceled = value;
                OnPropertyChanged();
            }
        }

        private TimeSpan countdownTimerCounter;
        /// <summary>
        /// Seconds left on the pre-recording countdown, reset to 10 by InitializeTimerCounters.
        /// SkipTimer reports this value to analytics.
        /// </summary>
        public TimeSpan CountdownTimerCounter
        {
            get => countdownTimerCounter;
            set
            {
                if (TimeSpan.Equals(countdownTimerCounter, value))
                {
                    return;
                }

                countdownTimerCounter = value; 
                OnPropertyChanged();
            }
        }

        private string countdownTimerText;
        public string CountdownTimerText
        {
            get => countdownTimerText;
            set
            {
                if (string.Equals(countdownTimerText, value))
                {
                    return;
                }

                countdownTimerText = value;
                OnPropertyChanged();
            }
        }

        private TimeSpan sessionTimerCounter;
        /// <summary>
        /// Holds remaining time in count-down mode or elapsed time in count-up mode.
        /// FinishRecording turns it into the saved session length.
        /// </summary>
        public TimeSpan SessionTimerCounter
        {
            get => sessionTimerCounter;
            set
            {
                if (TimeSpan.Equals(sessionTimerCounter, value))
                {
                    return;
                }

                sessionTimerCounter = value;
                OnPropertyChanged();
            }
        }

        private string sessionTimerText;
        public string SessionTimerText
        {
            get => sessionTimerText;
            set
            {
                if (string.Equals(sessionTimerText, value))
                {
                    return;
                }

                sessionTimerText = value;
                OnPropertyChanged();
            }
        }

        private bool isFeedbackDisplay;
        public bool IsFeedbackDisplay
        {
            get => isFeedbackDisplay;
            set
            {
                if (isFeedbackDisplay == value)
                {
                    return;
                }

                isFeedbackDisplay = value;
                OnPropertyChanged();
            }
        }

        private bool isBadFeedback;
        public bool IsBadFeedback
        {
            get => isBadFeedback;
            set
            {
                if (isBadFeedback == value)
                {
                    return;
                }

                isBadFeedback = value;
                OnPropertyChanged();
            }
        }

        private CameraStates cameraState;
        /// <summary>
        /// Decides which parts of the camera page are shown; it starts as Preview.
        /// </summary>
        public CameraStates CameraState
        {
            get => cameraState;
            set
            {
                if (cameraState == value)
                {
                    return;
                }

                cameraState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Wires commands to handlers, creates the one-second countdown timer, preloads both sounds
        /// and sets the initial counter values, so it must run before any command fires.
        /// </summary>
        public SetupCameraViewModel()
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            CameraState = CameraStates.Preview;

            StartStopRecordingCommand = new AsyncDelegateCommand(StartStopRecording);
            SkipTimerCommand = new Command(SkipTimer);
            CloseTimerCommand = new Command(CloseTimer);
            EndSessionCommand = new AsyncDelegateCommand(EndSession);
            // Both feedback commands share OnLikeEvent and differ only in the flag that selects a
            // positive or negative bookmark.
            LikeEventCommand = new AsyncDelegateCommand(async () => await OnLikeEvent(true));
            DislikeEventCommand = new AsyncDelegateCommand(async () => await OnLikeEvent(false));

            countdownTimer = new AsyncTimer(TimeSpan.FromSeconds(1), CountdownSessionCallback);

            countDownAudio = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
            countDownAudio.Load(EmbeddedResourceHelper.GetEmbeddedResourceAsStream("SetupCameraModule.countdown.wav"));
            finishSessionAudio = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
            finishSessionAudio.Load(EmbeddedResourceHelper.GetEmbeddedResourceAsStream("SetupCameraModule.session_finished.wav"));

            InitializeTimerCounters();
        }

        /// <summary>
        /// For an HPCPR assessment, leaving needs confirmation and then lands on tab 1 of the
        /// session landing page; declining keeps the user here. Other session types go straight
        /// back to tab 0.
        /// </summary>
        protected override async Task OnGoBackAsync()
        {
            if (SessionRecordingManager.Current.SessionType == SessionType.HPCPRAssessment)
            {
                if (await ShowDiscardHPCPRAssessmentSessionAlert())
                {
                    await GoBack(1);
                }
            }
            else
            {
                await GoBack();
            }
        }

        private void InitializeTimerCounters()
        {
            // Reset here on construction and again by CloseTimer, so a closed countdown starts
            // from 10 on the next attempt.
            CountdownTimerCounter = TimeSpan.FromSeconds(10);
            CountdownTimerText = CountdownTimerCounter.TotalSeconds.ToString();

            SessionTimerCounter = SessionRecordingManager.Current.SessionTime;
            // A SessionTime from 1 to 10 minutes inclusive selects count-down mode. With 2 minutes
            // the display starts at 02:00, and each tick subtracts one second until 00:00.
            if (SessionTimerCounter >= TimeSpan.FromMinutes(1) && SessionTimerCounter <= TimeSpan.FromMinutes(10))
            {
                sessionTimerCallback = () =>
                {
                    SessionTimerCounter -= TimeSpan.FromSeconds(1);
                    SessionTimerText = GetFormattedSessionTimerCounter(SessionTimerCounter);

                    // While time is left the session keeps running; at zero the timer stops and
                    // recording finishes.
                    if (SessionTimerCounter > TimeSpan.FromSeconds(0))
                    {
                        return;
                    }

                    sessionTimer?.Stop();

                    // The tick arrives from the timer, so the button state change and
                    // FinishRecording are moved to the main thread. Any exception from finishing
                    // is swallowed.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            IsRecordButtonChecked = false;
                            await FinishRecording();
                        }
                        catch
                        {
                            // ignored
                        }
                    });
                };
            }
            else if (SessionTimerCounter == TimeSpan.FromMinutes(11))
            {
                // A SessionTime of exactly 11 minutes selects count-up mode: the counter restarts
                // at zero and each tick adds one second. This callback does not end the session
                // itself, so only a button press or a discard stops it.
                SessionTimerCounter = TimeSpan.Zero;
                sessionTimerCallback = async () =>
                {
                    SessionTimerCounter += TimeSpan.FromSeconds(1);
                    SessionTimerText = GetFormattedSessionTimerCounter(SessionTimerCounter);
                };
            }

            // Runs for both modes and for any other SessionTime, which is shown unchanged.
            SessionTimerText = GetFormattedSessionTimerCounter(SessionTimerCounter);
        }

        /// <summary>
        /// Logs the back press, pops the navigation stack down to the session landing page and
        /// selects the given tab. If that page is not found, no tab is changed.
        /// </summary>
        private async Task GoBack(int selectedTab = 0)
        {
            AnalyticProvider.TrackEvent("SetupCameraPage", InteractionType.Press, "Back Button", EventType.UserInteraction);
            var sessionLandingPage = await NavigationHelper.PopPagesUntil<SessionLandingPage>();
            sessionLandingPage?.ChangeSelectedTab(selectedTab);
        }

        /// <summary>
        /// Handles the single record button: the checked path runs the countdown and starts
        /// recording, and the unchecked path stops or discards the running session. IsBusy is set
        /// at the start and cleared at the end.
        /// </summary>
        private async Task StartStopRecording()
        {
            IsBusy = true;
            if (IsRecordButtonChecked)
            {
                // Unchecked while the countdown runs and rechecked only if the countdown resolves
                // true.
                IsRecordButtonChecked = false;
                CameraState = CameraStates.TimerView;

                AnalyticProvider.TrackEvent("SetupCameraPage", InteractionType.Press, "StartPreRecording Button", EventType.UserInteraction);
                AnalyticProvider.TrackEvent("SetupCameraPage", InteractionType.Press, "CountDown Button", EventType.UserInteraction, "Start");

                // Starts the manikin session first, then the video, and then the session timer, so
                // the timer starts after both calls have been made. A false result returns the
                // page to Preview.
                if (await countdownTimer.StartTimerAsync(true))
                {
                    IsRecordButtonChecked = true;

                    await ManikinManager.Current.StartSession().ConfigureAwait(false);

                    StartStopRecordingVideoCommand.Execute(true);
                    CameraState = CameraStates.RecordingVideo;

                    StartSessionTimer();

                    AnalyticProvider.TrackStartSession(
                        ManikinManager.Current.GeneratedDeviceId,
                        SessionRecordingManager.Current.CurrentSessionData.Id);
                }
                else
                {
                    CameraState = CameraStates.Preview;
                    IsRecordButtonChecked = false;
                }
            }
            else
            {
                // In an HPCPR assessment, stopping before the default assessment time has elapsed
                // asks for confirmation instead. Elapsed time is SessionTime minus the counter:
                // with a 2-minute session and 1:30 left, 30 seconds have elapsed.
                if (SessionRecordingManager.Current.SessionType == SessionType.HPCPRAssessment && 
                    SessionRecordingManager.Current.SessionTime - SessionTimerCounter < TimeSpan.FromMinutes(SessionRecordingManager.DefaultHPCPRAssessmentSessionTime.TotalMinutes))
                {
                    // Keeps the button checked during the dialog so recording carries on if the
                    // user chooses to stay. Only the exit choice clears it and discards the
                    // session, redirecting to tab 1.
                    IsRecordButtonChecked = true;
                    if (await ShowDiscardHPCPRAssessmentSessionAlert())
                    {
                        IsRecordButtonChecked = false;
                        await DiscardSessionAsync(true);
                    }
                }
                else
                {
                    // Stops the timer before finishing so no tick changes SessionTimerCounter
                    // while FinishRecording reads it.
                    sessionTimer?.Stop();
                    
                    await FinishRecording();
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Ends a recording. It stores the elapsed length and stops the manikin session and the
        /// video. It then either shows the no-performance alert or processes, tracks and saves the
        /// session and opens the debrief. Called from the stop button and from the count-down
        /// reaching zero.
        /// </summary>
        private async Task FinishRecording()
        {
            // In count-down mode the saved length is SessionTime minus time left, so stopping a
            // 2-minute session at 01:15 left saves 0:45. In 11-minute count-up mode the counter
            // already holds the elapsed time.
            SessionRecordingManager.Current.SavedSessionTime = SessionRecordingManager.Current.SessionTime != TimeSpan.FromMinutes(11) ? SessionRecordingManager.Current.SessionTime - SessionTimerCounter : SessionTimerCounter;

            // Not awaited yet, so stopping the manikin session overlaps the state change, the
            // finish sound and the video stop.
            var stopSessionTask = ManikinManager.Current.StopSession();

            CameraState = CameraStates.FinishRecording;
            
            finishSessionAudio.Play();

            //No-Performance check
            if (!SessionRecordingManager.Current.CurrentSessionData.CompressionData.Any()
                && !SessionRecordingManager.Current.CurrentSessionData.VentilationData.Any())
            {
                // With neither compressions nor ventilations recorded, only the video is stopped,
                // an alert is shown and the user is sent to tab 1 of the landing page. Statistics,
                // analytics and saving are skipped.
                StartStopRecordingVideoCommand.Execute(false);
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await ShowNoPerformanceAlert();
                    await GoToSessionLandingPage(1);
                });
                return;
            }

            // Stops the video on a thread-pool thread so the one-second delay and the shock link
            // update run alongside it.
            var stopRecordingVideoTask = Task.Run(() =>
            {
                StartStopRecordingVideoCommand.Execute(false);
            });


            await Task.Delay(1000);
            UserManager.Current.UpdateShockLinkButtonData();

            await stopRecordingVideoTask;

            CameraState = CameraStates.VideoPreparing;

            await stopSessionTask;

            // Pause processing runs before the statistics update, and both run before
            // TrackSessionResults, which reads CurrentSessionStatistic.
            SessionRecordingManager.Current.ProccessingSessionPausesData();
            await SessionRecordingManager.Current.UpdateSessionStatistic();

            await TrackSessionResults().ConfigureAwait(false);

            // Saving and the debrief page are reached only while the manikin is still connected.
            if (ManikinManager.Current.IsConnected)
            {
                SessionRecordingManager.SaveSessionAsSelected();
                
                // Highlight video processing starts in the background and is not awaited, so
                // saving and navigation do not wait for it.
                Task.Run(() =>
                {
                    SessionRecordingManager.Selected.ProcessHighlightVideo();
                }).Forget();
                SessionRecordingManager.Selected.SaveSessionData();

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The ConfigureAwait(false) on TrackSessionResults means this code may no
                    // longer be on the UI thread, so the push is marshalled to the main thread.
                    App.Current.MainPage.Navigation.PushAsync(new DebriefPage());
                });
            }
        }

        /// <summary>
        /// Callers treat a true result as the exit choice and false as stay.
        /// </summary>
        private Task<bool> ShowDiscardHPCPRAssessmentSessionAlert()
        {
            return alertDialogService.ConfirmAsync(
                SetupCameraResource.DiscardHPCPRAssessmentTitle,
                SetupCameraResource.DiscardHPCPRAssessmentDescription, 
                SetupCameraResource.ExitLabel,
                SetupCameraResource.StayLabel);
        }

        private Task ShowSessionOverAlert()
        {
            return alertDialogService.AlertAsync(
                RecordingSessionResource.SessionIsOverPopupTitle,
                RecordingSessionResource.SessionIsOverPopupDescription,
                RecordingSessionResource.SessionIsOverPopupButton);
        }

        private Task ShowNoPerformanceAlert()
        {
            return alertDialogService.AlertAsync(
                RecordingSessionResource.NoPerformancePopupTitle,
                RecordingSessionResource.NoPerformancePopupDescription,
                RecordingSessionResource.NoPerformancePopupButton);
        }

        /// <summary>
        /// Aborts the current session. Setting the state to Aborted first makes later session timer
        /// ticks skip the callback. The method then stops the video, resets the manikin session
        /// when connected, clears the session data, and returns to the landing page on tab 1 when
        /// redirecting, otherwise tab 0.
        /// </summary>
        private async Task DiscardSessionAsync(bool redirectToTrainPage = false)
        {
            SessionRecordingManager.Current.SessionState = SessionState.Aborted;
            CameraState = CameraStates.AbortRecording;

            StartStopRecordingVideoCommand.Execute(false);

            UserManager.Current.UpdateShockLinkButtonData();

            if (ManikinManager.Current.IsConnected)
            {
                await ManikinManager.Current.ResetSession();
            }
            SessionRecordingManager.Current.ClearSessionData(true);
        
            await GoToSessionLandingPage(redirectToTrainPage ? 1 : 0);
        }

        /// <summary>
        /// Ends the countdown early with a true result so StartStopRecording goes on to start
        /// recording. The analytics value is the seconds left without decimals, such as "6".
        /// </summary>
        private void SkipTimer()
        {
            _ = StopSound();

            countdownTimer.StopTimerWithResult(true);
            AnalyticProvider.TrackEvent("SetupCameraPage", InteractionType.Press, "CountDownSkipped Button", EventType.UserInteraction, CountdownTimerCounter.TotalSeconds.ToString("F0"));
        }

        /// <summary>
        /// Ends the countdown with a false result so StartStopRecording returns to Preview, then
        /// resets the counters for the next attempt.
        /// </summary>
        private void CloseTimer()
        {
            _ = StopSound();

            countdownTimer.StopTimerWithResult(false);

            AnalyticProvider.TrackEvent("SetupCameraPage", InteractionType.Press, "CountDown Button", EventType.UserInteraction, "Close");

            InitializeTimerCounters();
        }

        /// <summary>
        /// Discards without the redirect flag, so the landing page opens on tab 0.
        /// </summary>
        private async Task EndSession()
        {
            await DiscardSessionAsync();
        }

        /// <summary>
        /// Bookmarks a moment of the running session as positive or negative. The press is ignored
        /// unless the session state is Started.
        /// </summary>
        private async Task OnLikeEvent(bool isLike)
        {
            var sessionData = SessionRecordingManager.Current;
            if (sessionData.SessionState != SessionState.Started)
            {
                return;
            }
            IsBadFeedback = !isLike;
            IsFeedbackDisplay = true;

            // The offset is milliseconds since SessionStartTime on the UTC clock: a press 5.25
            // seconds after start stores 5250.
            sessionData.CurrentSessionData.Bookmarks.Add(new BookmarkModel
            {
                TimeStampInMs = (DateTime.UtcNow - sessionData.CurrentSessionData.SessionStartTime).TotalMilliseconds,
                Type = isLike ? BookmarkType.Positive : BookmarkType.Negative
            });

            // Shows the feedback indicator for 100 ms before hiding it again.
            await Task.Delay(100);

            IsFeedbackDisplay = false;
        }

        private async Task GoToSessionLandingPage(int selectedTab = 0)
        {
            await GoBack(selectedTab);
        }

        private async Task StopSound()
        {
            countDownAudio.Stop();
        }

        /// <summary>
        /// The interval is in microseconds, so 1,000,000 gives one tick per second.
        /// </summary>
        private void StartSessionTimer()
        {
            const long sessionIntervalInMicroSec = 1000000;

            sessionTimer = new MicroTimer(sessionIntervalInMicroSec);
            sessionTimer.MicroIntervalTimerElapsed += (o, e) =>
            {
                try
                {
                    // Once recording has stopped, the timer stops itself, but the callback still
                    // runs for this tick if the session is Started.
                    if (!IsRecording)
                    {
                        sessionTimer?.Stop();
                    }

                    // Ticks outside the Started state, such as after an abort, leave the counter
                    // untouched.
                    if (SessionRecordingManager.Current.SessionState == SessionState.Started)
                    {
                        sessionTimerCallback?.Invoke();
                    }
                }
                catch
                {
                    // ignored
                }
            };
            sessionTimer.Start();
        }

        private string GetFormattedSessionTimerCounter(TimeSpan sessionTimerCounter)
        {
            // Formats minutes and seconds with an escaped colon: 2 min 5 s gives "02:05". The
            // hours part is not shown.
            return sessionTimerCounter.ToString("mm\\:ss");
        }

        /// <summary>
        /// Builds the end-of-session analytics payload from the score and statistics and sends it
        /// with TrackEndSession. Any exception is swallowed, so a failure here does not stop
        /// FinishRecording.
        /// </summary>
        private async Task TrackSessionResults()
        {
            try
            {
                var sessionData = SessionRecordingManager.Current.CurrentSessionData;
                _ = sessionData.Score;
                var sessionStatistics = SessionRecordingManager.Current.CurrentSessionStatistic;

                // The improvement tip comes from the shared calculations singleton; a null tip
                // leaves HintForImprovement null.
                IImprovementTip improvement = SingletonWithInterface<SessionCalculations, ICalculations>.Default.TipForImprovement(
                    sessionData.Score.GetScoreForVideo(), sessionData.CompressionData, sessionData.VentilationData,
                    sessionData.CompressionInactivityData, 0);

                // The mean PeriShockPause over all shocks: pauses of 4 and 6 give 5.0. No shocks,
                // or a null list, give 0.
                double averageShockPause = sessionStatistics.SummaryQCPRStatistic.Shocks != null && sessionStatistics.SummaryQCPRStatistic.Shocks.Any()
                    ? sessionStatistics.SummaryQCPRStatistic.Shocks.Sum(s => s.PeriShockPause) / (double)sessionStatistics.SummaryQCPRStatistic.Shocks.Count
                    : 0;

                _ = sessionStatistics.SummaryQCPRStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Other)?.AverageValue;

                // Rounded with Math.Round's default midpoint-to-even rule, so 7.6 s becomes 8 and
                // 2.5 s becomes 2.
                int longestOtherPauseInSeconds = Convert.ToInt32(Math.Round(SessionRecordingManager.Current.CurrentSessionStatistic.SummaryStatisticSessionScore.LongestPauseTime.TotalSeconds));
                long? longestOtherPause = sessionStatistics.SummaryQCPRStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Other)?.Value;
                long? longestVentilationPause = sessionStatistics.SummaryQCPRStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Ventilations)?.Value;
                double? averageVentilationPauses = sessionStatistics.SummaryQCPRStatistic.Pauses?.FirstOrDefault(p => p.Type == PauseType.Ventilations)?.AverageValue;

                // Stays 0 unless both a pre-shock and a post-shock pause entry exist; then it
                // holds the sum of their values, so 3000 and 2000 give 5000.
                var percentageShockPauses = 0L;
                if (sessionStatistics.SummaryQCPRStatistic.Pauses.Any(x => x.Type == PauseType.Preshock) &&
                    sessionStatistics.SummaryQCPRStatistic.Pauses.Any(x => x.Type == PauseType.Postshock))
                {
                    percentageShockPauses = new PauseModel
                    {
                        Type = PauseType.Preshock,
                        Value = sessionStatistics.SummaryQCPRStatistic.Pauses.First(p => p.Type.Equals(PauseType.Preshock)).Value +
                                sessionStatistics.SummaryQCPRStatistic.Pauses.First(p => p.Type.Equals(PauseType.Postshock)).Value
                    }.Value;
                }

                // Type is "Training" only for SessionType.Train; every other type, HPCPR
                // assessment included, reports "Assessment".
                var trainingSessionData = new TrainingSession
                {
                    CprProtocol = CprProtocol.Aha2020,
                    ExpectedDurationS = Convert.ToInt32(SessionRecordingManager.Current.SessionTime.TotalMilliseconds),
                    DurationMs = Convert.ToInt32(SessionRecordingManager.Current.SavedSessionTime.TotalMilliseconds),
                    Type = SessionRecordingManager.Current.SessionType == SessionType.Train
                        ? "Training"
                        : "Assessment",
                };

                // FlowFractionPercentage is 100 minus the score reduction, so a reduction of 15
                // reports 85.
                var cprScore = new CprScore
                {
                    IsSessionPassed = SessionRecordingManager.Current.CurrentSessionStatistic.SummaryStatisticTotalScore.IsPassed,
                    CompressionScorePercentage = SessionRecordingManager.Current.CurrentSessionData.Score.CompressionScore,
                    VentilationScorePercentage = SessionRecordingManager.Current.CurrentSessionData.Score.VentilationScore,
                    FlowFractionPercentage = 100 - SessionRecordingManager.Current.CurrentSessionData.Score.FlowFractionScoreReduction,
                    TotalScorePercentage = SessionRecordingManager.Current.CurrentSessionData.Score.TotalScore,
                    HintForImprovement = improvement?.HintType.ToString()
                };

                // AdequateCompressionRatePercentage is what remains after the too-fast and
                // too-slow shares: 10 and 5 give 85.
                var cprTrainingStatistic = new CprTrainingStatistics
                {
                    Compressions = new CprTrainingStatisticsCompressions
                    {
                        TooFastCompressionRatePercentage = sessionStatistics.SummaryStatisticCompression.CompressionRateToFastPercent,
                        TooSlowCompressionRatePercentage = sessionStatistics.SummaryStatisticCompression.CompressionRateToSlowPercent,
                        AverageCompressionRate = sessionStatistics.SummaryStatisticCompression.CompressionRate,
                        CompressionDecompressionRatio = sessionStatistics.SummaryStatisticCompression.CompressionDecompressionRatio,
                        NumberOfHandsOffPauses = sessionStatistics?.SummaryStatisticSessionScore?.TotalPauses,
                        LongestPauseInSeconds = longestOtherPauseInSeconds,
                        AdequateCompressionRatePercentage = 100 - (sessionStatistics.SummaryStatisticCompression.CompressionRateToFastPercent + sessionStatistics.SummaryStatisticCompression.CompressionRateToSlowPercent),
                        AdequateCompressionReleasePercentage = sessionStatistics.SummaryStatisticCompression.CompressionGoodReleasePercent,
                        AdequateDepthPercentage = sessionStatistics.SummaryStatisticCompression.CompressionGoodDepthPercent,
                        AdequateHandPositionPercentage = sessionStatistics.SummaryStatisticCompression.HandPositionGoodPercent,
                        AverageDepthMm = sessionStatistics.SummaryStatisticCompression.CompressionMeanDepth,
                        TooDeepDepthPercentage = sessionStatistics.SummaryStatisticCompression.CompressionToDeepPercent,
                        TooShallowDepthPercentage = sessionStatistics.SummaryStatisticCompression.CompressionToShallowPercent
                    },
                    Ventilations = new CprTrainingStatisticsVentilations
                    {
                        VentilationCount = sessionData.VentilationData.Count,
                        AverageVentilationsPerCycleCount = sessionStatistics.SummaryStatisticVentilation.AverageNumberOfVentilationsPerCycle,
                        PercentageVentilationPauses = longestVentilationPause,
                        AdequateVolumePercentage = sessionStatistics.SummaryStatisticVentilation.VentilationGoodPercent,
                        TooHighVolumePercentage = sessionStatistics.SummaryStatisticVentilation.VentilationHighPercent,
                        TooLowVolumePercentage = sessionStatistics.SummaryStatisticVentilation.VentilationLowPercent,
                        AverageVolumeMl = sessionStatistics.SummaryStatisticVentilation.AverageVentilationVolume,
                        AverageVentilationPauses = averageVentilationPauses
                    },
                    Others = new CprTrainingStatisticsOthers
                    {
                        AverageShockPauses = averageShockPause,
                        AverageTimeOfOtherPauses = (long)sessionStatistics?.SummaryStatisticSessionScore.AveragePauseTime.TotalMilliseconds,
                        PercentageShockPauses = percentageShockPauses,
                        PercentageOfOtherPauses = longestOtherPause,
                    }
                };

                _ = SessionRecordingManager.Current.SessionLimitsSettings;

                var hasNewGuidelinesCharacteristic = await GuidelinesServiceDefinition.Description.HasCharacteristicAsync(ManikinManager.Current.Device);
                if (hasNewGuidelinesCharacteristic)
                {
                    var guidelines = await GuidelinesServiceDefinition.Description.ReadAsync(ManikinManager.Current.Device, false);
                    var organization = guidelines.Organization;
                }

                // Sent last, after every part of the payload has been built, so an exception in
                // any earlier step skips it.
                AnalyticProvider.TrackEndSession(
                    ManikinManager.Current.GeneratedDeviceId,
                    SessionRecordingManager.Current.CurrentSessionData.Id, 
                    trainingSessionData, 
                    cprScore,
                    cprTrainingStatistic);
            }
            catch
            {
                // ignored
            }
        }
    }
}
