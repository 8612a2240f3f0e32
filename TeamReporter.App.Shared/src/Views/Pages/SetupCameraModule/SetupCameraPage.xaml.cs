/*
 * Code-behind for a landscape camera page that records a training session video while live
 * feedback panels show over the preview. The constructor starts a fresh session in
 * SessionRecordingManager, names the video file and wires the view model's record command to the
 * camera control. OnAppearing and OnDisappearing pair up to subscribe and unsubscribe handlers,
 * set and restore display settings, and (on Android only) resume or pause the session. Changes to
 * the view model's CameraState flow through OnViewModelPropertyChanged into InitializeUI, which
 * sets which overlays are shown. A manikin connection loss is turned into the LostConnection
 * camera state.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Autofac;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.RecordingSessionModule;
using TeamReporter.App.Shared.ViewModels.SetupCameraModule;
using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.Reactive.Linq;
using Plugin.DeviceOrientation;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;

namespace TeamReporter.App.Shared.Views.Pages.SetupCameraModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetupCameraPage : BaseContentPage<SetupCameraViewModel>
    {
        /// <summary>
        /// Subscription to the throttled camera-switch click stream; a new one is made on each
        /// OnAppearing and disposed on each OnDisappearing, so clicks are only handled while the
        /// page is shown.
        /// </summary>
        private IDisposable switchCameraSubscribe;
        /// <summary>
        /// Starts false and is flipped on each camera switch; here it only picks the analytics
        /// label sent by SwitchCamera.
        /// </summary>
        private bool isFrontCamera = false;
        
        /// <summary>
        /// Session setup runs once per page instance, so one page object serves one recording
        /// session.
        /// </summary>
        public SetupCameraPage() : base(true)
        {
            InitializeComponent();
            InitializePageSettings();
            
            // The view model runs this command with true to start and false to stop recording; the
            // page handles it because only the page holds the camera control.
            ViewModel.StartStopRecordingVideoCommand = new Command<bool>(StartStopRecordVideo);
        }

        /// <summary>
        /// Pauses the video recording and the manikin session together; the manikin call's task is
        /// not awaited, so any failure there does not reach this caller.
        /// </summary>
        public void PauseSession()
        {
            camera?.PauseRecordingRequested?.Invoke();
            ManikinManager.Current.PauseSession().Forget();
        }

        /// <summary>
        /// Counterpart of PauseSession: resumes the recording and the manikin session, again
        /// without awaiting the manikin task.
        /// </summary>
        public void ResumeSession()
        {
            camera?.ResumeRecordingRequested?.Invoke();
            ManikinManager.Current.ResumeSession().Forget();
        }

        #region Lifecycle
        
        /// <summary>
        /// The display settings are applied again here because OnDisappearing undoes them
        /// (screen-on, status bar, orientation), and the page can reappear after being covered.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            InitializeDisplaySettings();
            
            // Removed again in OnDisappearing so the handler is not added twice when the page
            // reappears.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
            
            // Builds the click pipeline: Throttle forwards a click only after 500 ms with no
            // further click, so clicks at 0, 200 and 400 ms give one switch near 900 ms. ObserveOn
            // moves it to the synchronization context captured here, and Do runs SwitchCamera.
            var cameraSwitchObservable = Observable.Do(Observable.ObserveOn(Observable.Throttle(
                    Observable.FromEventPattern<EventArgs>(switchCameraImage, "Clicked"),
                    TimeSpan.FromMilliseconds(500)),
                SynchronizationContext.Current), SwitchCamera);
            
            // On Android a Delay is appended after the Do step, 500 ms on version 8.0 or later and
            // 750 ms otherwise.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (DeviceInfo.Version >= Version.Parse("8.0"))
                {
                    cameraSwitchObservable = cameraSwitchObservable.Delay(TimeSpan.FromMilliseconds(500));
                }
                else
                {
                    cameraSwitchObservable = cameraSwitchObservable.Delay(TimeSpan.FromMilliseconds(750));
                }
                
                // Matches OnDisappearing, which pauses a started session on Android; returning to
                // the page resumes it.
                if (SessionRecordingManager.Current.SessionState == SessionState.Paused)
                {
                    ResumeSession();
                }
            }

            // Nothing in the pipeline runs until it is subscribed; the empty Subscribe exists only
            // to activate the Do side effect.
            switchCameraSubscribe = cameraSwitchObservable.Subscribe();

            ManikinManager.Current.PropertyChanged += ManikinManagerPropertyChanged;
            (shocklinkView.BindingContext as AEDLinkViewModel).InitializePropertyChanged();
        }

        /// <summary>
        /// Reverses what OnAppearing and InitializeDisplaySettings set: screen may sleep again,
        /// status bar is shown and orientation is locked back to portrait.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            DeviceDisplay.KeepScreenOn = false;
            App.Container.Resolve<IStatusBarService>().ShowStatusBar();
            
            CrossDeviceOrientation.Current
                .LockOrientation(Plugin.DeviceOrientation.Abstractions.DeviceOrientations.Portrait);
            
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            // Ends the click stream, so a throttled click still pending is dropped.
            switchCameraSubscribe.Dispose();
            
            ManikinManager.Current.PropertyChanged -= ManikinManagerPropertyChanged;
            (shocklinkView.BindingContext as AEDLinkViewModel).DisposePropertyChanged();
            
            // On Android leaving the page while recording pauses the session instead of stopping
            // it; OnAppearing resumes it.
            if (Device.RuntimePlatform == Device.Android && SessionRecordingManager.Current.SessionState == SessionState.Started)
            {
                PauseSession();
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back press on Android so the page is not popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                switch (ViewModel.CameraState)
                {
                    // In the countdown the back button closes the timer instead of leaving the
                    // page.
                    case CameraStates.TimerView:
                        countdownTimerView?.CloseTimerCommand?.Execute(null);
                        return true;
                    // Back is ignored while recording, finishing or preparing the video so the
                    // session cannot be left half-done.
                    case CameraStates.RecordingVideo:
                    case CameraStates.FinishRecording:
                    case CameraStates.VideoPreparing:
                        return true;
                    default:
                        return base.OnBackButtonPressed();
                }
            }

            // Other platforms always get the default back behaviour.
            return base.OnBackButtonPressed();
        }

        #endregion

        #region Initializations
        
        /// <summary>
        /// Order matters: the session settings need the camera control to exist, which
        /// InitializeComponent in the constructor provides, and the UI starts in Preview.
        /// </summary>
        private void InitializePageSettings()
        {
            InitializeDisplaySettings();
            InitializeSessionVideoSettings();
            InitializeUI(CameraStates.Preview);
        }

        /// <summary>
        /// Hides the status bar, keeps the screen on and flags the page for landscape;
        /// OnDisappearing restores each of these.
        /// </summary>
        private void InitializeDisplaySettings()
        {
            On<iOS>().SetUseSafeArea(false);
            DeviceDisplay.KeepScreenOn = true;
            App.Container.Resolve<IStatusBarService>().HideStatusBar();
            IsLandscapeMode = true;
        }
        
        /// <summary>
        /// Resets the shared recording manager for a new session: the current data is cleared, the
        /// state set to None and a new session model with a fresh GUID id attached.
        /// </summary>
        private void InitializeSessionVideoSettings()
        {
            SessionRecordingManager.Current.ClearSessionData(false);
            SessionRecordingManager.Current.SessionState = SessionState.None;
            SessionRecordingManager.Current.CurrentSessionData = new DataBase.Models.SessionModel
            {
                Id = Guid.NewGuid().ToString()
            };
            // Evaluated once here; the feedback states later read this flag to decide whether the
            // shock panel is shown, so a link connected after this point is not reflected.
            SessionRecordingManager.Current.HasAedOrShockLink = ManikinManager.Current.HasAEDSkin || ShockLinkManager.Current.IsConnected;
            SessionRecordingManager.Selected.ClearSessionData(false);
            
            string videoFilePath;
            // The file name comes from the local clock's ticks, for example ticks 1000 give
            // "video_1000.mp4", and is stored on the session and handed to the camera so both
            // refer to the same file.
            SessionRecordingManager.Current.CurrentSessionData.VideoFilePath = videoFilePath =
                $"video_{DateTime.Now.Ticks}.mp4";
            camera.CameraSettings = new CameraSettings()
            {
                VideoFileName = videoFilePath
            };
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Runs for each click that survives the throttle; the flag is flipped before the label is
        /// chosen, so the analytics value reflects the flag after the switch.
        /// </summary>
        private void SwitchCamera(System.Reactive.EventPattern<System.EventArgs> obj)
        {
            isFrontCamera = !isFrontCamera;
            camera?.SwitchCameraRequested?.Invoke();
            AnalyticProvider.TrackEvent(nameof(SetupCameraPage), InteractionType.Click, "ChangeCamera Button", EventType.UserInteraction, (isFrontCamera? "Back" : "Front"));
        }

        /// <summary>
        /// Only CameraState changes redraw the overlays; other view model properties are ignored
        /// here.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.CameraState))
            {
                InitializeUI(ViewModel.CameraState);
            }
        }

        /// <summary>
        /// Only a true value moves the page to LostConnection; the flag returning to false leaves
        /// the camera state unchanged.
        /// </summary>
        private void ManikinManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ManikinManager.Current.ManikinHasLostConnectionDuringSession))
            {
                // Setting CameraState reaches InitializeUI through OnViewModelPropertyChanged when
                // the view model reports the change.
                if (ManikinManager.Current.ManikinHasLostConnectionDuringSession)
                    ViewModel.CameraState = CameraStates.LostConnection;
            }
        }

        /// <summary>
        /// The layout work is queued to the main thread because the property-changed handlers that
        /// call this may run elsewhere. Each case sets visibility (and expansion of the feedback
        /// panels) for its state; a state not listed leaves the controls as they are.
        /// </summary>
        private void InitializeUI(CameraStates cameraState)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (cameraState)
                {
                    // Preview is the idle state before recording: navigation, advice and the
                    // camera switch are shown and all session panels hidden.
                    case CameraStates.Preview:
                        backButton.IsVisible = true;
                        adviceFrame.IsVisible = true;
                        switchCameraImage.IsVisible = true;
                        countdownTimerView.IsVisible = false;
                        finishSessionView.IsVisible = false;
                        compressionsView.IsVisible = false;
                        compressionsView.IsExpanded = false;
                        ventilationView.IsVisible = false;
                        ventilationView.IsExpanded = false;
                        shocklinkView.IsVisible = false;
                        shocklinkView.IsExpanded = false;
                        lostConnectionView.IsVisible = false;
                        FeedbackOverlay.IsVisible = false;
                        FeedbackControls.IsVisible = false;
                        redDotWithTime.IsVisible = false;
                        recordIndicatorDot.IsVisible = false;
                        timeLabel.IsVisible = false;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        inactivityTimer.IsVisible = false;
                        break;
                    // The countdown before recording: only the countdown view plus the toggle and
                    // battery controls remain.
                    case CameraStates.TimerView:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;
                        countdownTimerView.IsVisible = true;
                        finishSessionView.IsVisible = false;
                        compressionsView.IsVisible = false;
                        compressionsView.IsExpanded = false;
                        ventilationView.IsVisible = false;
                        ventilationView.IsExpanded = false;
                        shocklinkView.IsVisible = false;
                        shocklinkView.IsExpanded = false;
                        lostConnectionView.IsVisible = false;
                        inactivityTimer.IsVisible = false;
                        FeedbackOverlay.IsVisible = false;
                        FeedbackControls.IsVisible = false;
                        redDotWithTime.IsVisible = false;
                        recordIndicatorDot.IsVisible = false;
                        timeLabel.IsVisible = false;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        break;
                    // While recording, the HPCPR assessment type hides the feedback panels; other
                    // types show them expanded, with the shock panel only when an AED or shock
                    // link was found at setup.
                    case CameraStates.RecordingVideo:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;

                        // This branch does not set FeedbackControls, so it keeps its value from
                        // the previous state (false when coming from TimerView).
                        if (SessionRecordingManager.Current.SessionType == SessionType.HPCPRAssessment)
                        {
                            compressionsView.IsVisible = false;
                            compressionsView.IsExpanded = false;
                            ventilationView.IsVisible = false;
                            ventilationView.IsExpanded = false;
                            shocklinkView.IsVisible = false;
                            shocklinkView.IsExpanded = false;
                            inactivityTimer.IsVisible = false;
                            FeedbackOverlay.IsVisible = false;
                        }
                        else
                        {
                            compressionsView.IsVisible = true;
                            compressionsView.IsExpanded = true;
                            ventilationView.IsVisible = true;
                            ventilationView.IsExpanded = true;
                            shocklinkView.IsVisible = SessionRecordingManager.Current.HasAedOrShockLink;
                            shocklinkView.IsExpanded = false;
                            inactivityTimer.IsVisible = true;
                            FeedbackOverlay.IsVisible = false;
                            FeedbackControls.IsVisible = true;
                        }
                        
                        finishSessionView.IsVisible = false;
                        countdownTimerView.IsVisible = false;
                        lostConnectionView.IsVisible = false;
                        redDotWithTime.IsVisible = true;
                        recordIndicatorDot.IsVisible = true;
                        timeLabel.IsVisible = true;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        break;
                    // After recording, the finish view is shown and the feedback panels stay
                    // visible but collapsed, except for assessments, where they are hidden.
                    case CameraStates.FinishRecording:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;
                        countdownTimerView.IsVisible = false;
                        finishSessionView.IsVisible = true;
                        
                        if (SessionRecordingManager.Current.SessionType == SessionType.HPCPRAssessment)
                        {
                            compressionsView.IsVisible = false;
                            compressionsView.IsExpanded = false;
                            ventilationView.IsVisible = false;
                            ventilationView.IsExpanded = false;
                            shocklinkView.IsVisible = false;
                            shocklinkView.IsExpanded = false;
                            inactivityTimer.IsVisible = false;
                        }
                        else
                        {
                            compressionsView.IsVisible = true;
                            compressionsView.IsExpanded = false;
                            ventilationView.IsVisible = true;
                            ventilationView.IsExpanded = false;
                            shocklinkView.IsVisible = SessionRecordingManager.Current.HasAedOrShockLink;
                            shocklinkView.IsExpanded = false;
                            inactivityTimer.IsVisible = false;
                        }
                        
                        FeedbackControls.IsVisible = false;
                        FeedbackOverlay.IsVisible = false;
                        lostConnectionView.IsVisible = false;
                        redDotWithTime.IsVisible = true;
                        recordIndicatorDot.IsVisible = true;
                        timeLabel.IsVisible = true;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        break;
                    // Aborting hides all session overlays and the recording indicator, leaving
                    // only the toggle and battery controls.
                    case CameraStates.AbortRecording:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;
                        countdownTimerView.IsVisible = false;
                        finishSessionView.IsVisible = false;
                        compressionsView.IsVisible = false;
                        compressionsView.IsExpanded = false;
                        ventilationView.IsVisible = false;
                        ventilationView.IsExpanded = false;
                        shocklinkView.IsVisible = false;
                        shocklinkView.IsExpanded = false;
                        inactivityTimer.IsVisible = false;
                        FeedbackOverlay.IsVisible = false;
                        FeedbackControls.IsVisible = false;
                        lostConnectionView.IsVisible = false;
                        redDotWithTime.IsVisible = false;
                        recordIndicatorDot.IsVisible = false;
                        timeLabel.IsVisible = false;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        break;
                    // Lost connection keeps the feedback panels and inactivity timer visible but
                    // collapsed and adds the lost-connection view, while the recording indicator
                    // is hidden.
                    case CameraStates.LostConnection:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;
                        countdownTimerView.IsVisible = false;
                        finishSessionView.IsVisible = false;
                        compressionsView.IsVisible = true;
                        compressionsView.IsExpanded = false;
                        ventilationView.IsVisible = true;
                        ventilationView.IsExpanded = false;
                        shocklinkView.IsVisible = SessionRecordingManager.Current.HasAedOrShockLink;
                        shocklinkView.IsExpanded = false;
                        lostConnectionView.IsVisible = true;
                        inactivityTimer.IsVisible = true;
                        FeedbackOverlay.IsVisible = false;
                        FeedbackControls.IsVisible = false;
                        redDotWithTime.IsVisible = false;
                        recordIndicatorDot.IsVisible = false;
                        timeLabel.IsVisible = false;
                        preparingSummaryView.IsVisible = false;
                        toggleButton.IsVisible = true;
                        batteryLevel.IsVisible = true;
                        break;
                    // While the video is prepared only the preparing summary is shown; even the
                    // toggle and battery controls are hidden.
                    case CameraStates.VideoPreparing:
                        backButton.IsVisible = false;
                        adviceFrame.IsVisible = false;
                        switchCameraImage.IsVisible = false;
                        countdownTimerView.IsVisible = false;
                        finishSessionView.IsVisible = false;
                        compressionsView.IsVisible = false;
                        compressionsView.IsExpanded = false;
                        ventilationView.IsVisible = false;
                        ventilationView.IsExpanded = false;
                        shocklinkView.IsVisible = false;
                        shocklinkView.IsExpanded = false;
                        lostConnectionView.IsVisible = false;
                        inactivityTimer.IsVisible = false;
                        FeedbackOverlay.IsVisible = false;
                        FeedbackControls.IsVisible = false;
                        redDotWithTime.IsVisible = false;
                        recordIndicatorDot.IsVisible = false;
                        timeLabel.IsVisible = false;
                        preparingSummaryView.IsVisible = true;
                        toggleButton.IsVisible = false;
                        batteryLevel.IsVisible = false;
                        break;
                }
            });
        }

        /// <summary>
        /// IsRecording is updated before the camera is told, so bindings reflect the new state at
        /// once. The start time is taken in UTC just after the start request; stopping records no
        /// end time here.
        /// </summary>
        private void StartStopRecordVideo(bool isRecording)
        {
            ViewModel.IsRecording = isRecording;
            if (isRecording)
            {
                camera?.StartRecordingRequested?.Invoke();
                SessionRecordingManager.Current.CurrentSessionData.SessionStartTime = DateTime.UtcNow;
            }
            else
            {
                camera.StopRecordingRequested?.Invoke();
            }
        }
        
        #endregion

    }
}
