/*
 * Plays a recorded session video with LibVLC and keeps a seek bar, a sliding time label and a set
 * of charts that share one time window in step with it. The constructor switches to landscape,
 * hides the status bar, starts UI and video setup without awaiting them, and centres a 20-second
 * chart window on the session start. Three flags, PositionChanging, SeekBarChanging and
 * ChartPositionChanging, mark which source is moving the position, so that the player's
 * TimeChanged events, the seek bar and the chart window don't feed changes back into each other. A
 * seek on a media item that has ended goes through Replay, which stores the target in
 * hasToBeSeekTo for MediaPlayer_Playing to apply once playback resumes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using FFImageLoading.Forms;
using LibVLCSharp.Shared;
using LibVLCSharp.Shared.Structures;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalrevel.Life.Charts;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Controls;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using System.ComponentModel;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryVideoReviewPage
    {
        #region fields

        /// <summary>
        /// Pending seek target in milliseconds, used after a replay; -1 means there is none.
        /// SeekAfterReplay sets it, and MediaPlayer_Playing applies it and resets it.
        /// </summary>
        private long hasToBeSeekTo = -1;

        /// <summary>
        /// Backing field for Paused; it starts true because no player exists yet.
        /// </summary>
        private bool _paused = true;

        /// <summary>
        /// Media item loaded once in InitializeVideo and reused by Replay and PlayPause; its State
        /// is read to tell whether the video has ended.
        /// </summary>
        private Media sessionVideoItem;

        /// <summary>
        /// Last chart centre handled by SynchronisationContext_PropertyChanged; a CenterTime
        /// notification equal to it is ignored.
        /// </summary>
        private DateTime previousCenterValue;

        /// <summary>
        /// libVLC comes from a shared lifecycle manager, while mediaPlayer is created here;
        /// OnDisappearing stops and disposes only the player.
        /// </summary>
        private LibVLC libVLC;
        private MediaPlayer mediaPlayer;

        /// <summary>
        /// Chart-time offset in seconds reached so far in the current pan; it is reset to 0 when
        /// each pan starts.
        /// </summary>
        private double currentPanPosition = 0;
        /// <summary>
        /// Chart centre built up while a pan runs; it is written to SynchronisationContext only
        /// when the pan completes.
        /// </summary>
        private DateTime updatedCenterTime;

        #endregion fields

        #region properties

        private DateTime _videoStartDate;
        /// <summary>
        /// Wall-clock time of video position zero. Seek bar seconds are added to it to get chart
        /// times, and it is subtracted from chart times to get seek bar seconds.
        /// </summary>
        public DateTime VideoStartDate
        {
            get => _videoStartDate;
            set
            {
                if (DateTime.Equals(_videoStartDate, value))
                {
                    return;
                }

                _videoStartDate = value;
                OnPropertyChanged(nameof(VideoStartDate));
            }
        }

        private FixedCanvasSynchronisationContext _synchronisationContext;
        /// <summary>
        /// Shared time window for the charts; the constructor subscribes to its PropertyChanged so
        /// that moving the charts also moves the video.
        /// </summary>
        public FixedCanvasSynchronisationContext SynchronisationContext
        {
            get => _synchronisationContext;
            set
            {
                if (Equals(_synchronisationContext, value))
                {
                    return;
                }

                _synchronisationContext = value;
                OnPropertyChanged(nameof(SynchronisationContext));
            }
        }

        private double _rateChartLowerMaskYValue;
        /// <summary>
        /// The three mask values are copied once from the view model in InitializeUI and raise
        /// PropertyChanged so that bindings pick them up.
        /// </summary>
        public double RateChartLowerMaskYValue
        {
            get => _rateChartLowerMaskYValue;
            set
            {
                if (_rateChartLowerMaskYValue == value) return;
                _rateChartLowerMaskYValue = value;
                OnPropertyChanged(nameof(RateChartLowerMaskYValue));
            }
        }

        private double _rateChartUpperMaskYValue;
        public double RateChartUpperMaskYValue
        {
            get => _rateChartUpperMaskYValue;
            set
            {
                if (_rateChartUpperMaskYValue == value) return;
                _rateChartUpperMaskYValue = value;
                OnPropertyChanged(nameof(RateChartUpperMaskYValue));
            }
        }

        private double _compressionsChartLowerMaskYValue;
        public double CompressionsChartLowerMaskYValue
        {
            get => _compressionsChartLowerMaskYValue;
            set
            {
                if (_compressionsChartLowerMaskYValue == value) return;
                _compressionsChartLowerMaskYValue = value;
                OnPropertyChanged(nameof(CompressionsChartLowerMaskYValue));
            }
        }

        private double _intervalWindow;
        /// <summary>
        /// Width of the chart window in seconds, set to 20 in the constructor. HalfIntervalWindow
        /// is a separate property and is not derived from it, so the two must be set together.
        /// </summary>
        public double IntervalWindow
        {
            get => _intervalWindow;
            set
            {
                if (_intervalWindow == value) return;
                _intervalWindow = value;
                OnPropertyChanged(nameof(IntervalWindow));
            }
        }

        private Thickness _safeAreaOffsets;
        /// <summary>
        /// Only the top inset is taken from the device safe area in InitializeUI; left, right and
        /// bottom stay 0.
        /// </summary>
        public Thickness SafeAreaOffsets
        {
            get => _safeAreaOffsets;
            set
            {
                if (_safeAreaOffsets == value) return;
                _safeAreaOffsets = value;
                OnPropertyChanged(nameof(SafeAreaOffsets));
            }
        }

        private double _halfIntervalWindow;
        public double HalfIntervalWindow
        {
            get => _halfIntervalWindow;
            set
            {
                if (_halfIntervalWindow == value) return;
                _halfIntervalWindow = value;
                OnPropertyChanged(nameof(HalfIntervalWindow));
            }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
                OnPropertyChanged(nameof(IsLoading));
            }
        }

        public bool Paused
        {
            get => _paused;
            set
            {
                if (_paused == value) return;
                _paused = value;
                OnPropertyChanged(nameof(Paused));
            }
        }

        private bool _positionChanging = false;

        /// <summary>
        /// True while the user drags the seek bar; Video_TimeChanged then ignores player time, so
        /// the thumb is not pulled away from the finger.
        /// </summary>
        public bool PositionChanging
        {
            get => _positionChanging;
            set
            {
                if (_positionChanging == value) return;
                _positionChanging = value;
                OnPropertyChanged(nameof(PositionChanging));
            }
        }

        private bool _seekBarChanging = false;
        /// <summary>
        /// True while the seek bar value is being set from the player or by the user;
        /// SynchronisationContext_PropertyChanged then ignores centre changes, so moving the chart
        /// window does not seek the video back.
        /// </summary>
        public bool SeekBarChanging
        {
            get => _seekBarChanging;
            set
            {
                if (_seekBarChanging == value) return;
                _seekBarChanging = value;
                OnPropertyChanged(nameof(SeekBarChanging));
            }
        }

        private bool _chartPositionChanging = false;
        /// <summary>
        /// True while a chart change or a pan sets the seek bar; SeekBarControl_ValueChanged
        /// returns early, so it does not reset the chart window again.
        /// </summary>
        public bool ChartPositionChanging
        {
            get => _chartPositionChanging;
            set
            {
                if (_chartPositionChanging == value) return;
                _chartPositionChanging = value;
                OnPropertyChanged(nameof(ChartPositionChanging));
            }
        }

        #endregion properties

        public SummaryVideoReviewPage(string videoPath, bool isPreloaded = false)
        {
            InitializeComponent();

            // The safe area is turned off so the video fills the screen; the top inset is applied
            // through SafeAreaOffsets instead.
            On<iOS>().SetUseSafeArea(false);

            // Keeps the screen awake during review; OnDisappearing turns this off again.
            DeviceDisplay.KeepScreenOn = true;

            var statusBar = App.Container.Resolve<IStatusBarService>();

            statusBar.HideStatusBar();

            IsLandscapeMode = true;

            InitializeUI();

            // Not awaited: the constructor continues while the player is created, and the media is
            // loaded only after a 500 ms delay inside InitializeVideo.
            InitializeVideo(videoPath, isPreloaded).Forget();

            Timer.BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);

            var sessionStartTime = SessionRecordingManager.Selected.CurrentSessionData.SessionStartTime.DateTime;

            IntervalWindow = 20;

            HalfIntervalWindow = IntervalWindow / 2;

            SynchronisationContext = new FixedCanvasSynchronisationContext();

            // The window is centred on the session start; for a start at 10:00:00 the charts show
            // 09:59:50 to 10:00:10.
            SynchronisationContext.Set(
                sessionStartTime - TimeSpan.FromSeconds(IntervalWindow / 2),
                sessionStartTime + TimeSpan.FromSeconds(IntervalWindow / 2));

            // Subscribed after the first Set, so setting up this initial window does not trigger a
            // seek.
            SynchronisationContext.PropertyChanged += SynchronisationContext_PropertyChanged;

            VideoStartDate = SessionRecordingManager.Selected.CurrentSessionData.SessionStartTime.DateTime;
        }

        /// <summary>
        /// Undoes the constructor's screen and status bar changes. InitializeVideo runs only from
        /// the constructor, so a player disposed here is not created again if the page reappears.
        /// </summary>
        protected override void OnDisappearing()
        {
            mediaPlayer?.Stop();

            mediaPlayer?.Dispose();

            DeviceDisplay.KeepScreenOn = false;

            var statusBar = App.Container.Resolve<IStatusBarService>();

            statusBar.ShowStatusBar();

            base.OnDisappearing();
        }

        /// <summary>
        /// async void started from the constructor; everything after the safe-area await, including
        /// the drag subscriptions and chart data, is set after the constructor has returned.
        /// </summary>
        private async void InitializeUI()
        {
            var safeArea = await BaseContentPage.GetSafeAreaAsync();

            SafeAreaOffsets = new Thickness(0, safeArea.Top, 0, 0);

            PlayOverlay.BackgroundColor = Color.FromRgba(0, 0, 0, 0.7);

            // The drag events bracket a drag: PositionChanging is set on start and cleared on
            // completion, and a seek happens only on release.
            SeekBarControl.DragStarted += SeekBarControl_DragStarted;
            SeekBarControl.DragCompleted += SeekBarControl_DragCompleted;

            var assessmentData = SessionRecordingManager.Selected.GetReviewData();

            // The total is rounded to whole seconds, so 125.6 s becomes 126. It is also the upper
            // limit for the chart centre in SynchronisationContext_PropertyChanged.
            ViewModel.TotalDuration = Convert.ToInt32(Math.Round(SessionRecordingManager.Selected.SavedSessionTime.TotalSeconds));
            // Each data set is picked by its DebriefTab type from the review data.
            ViewModel.InitialAssessmentData = assessmentData.FirstOrDefault(d => d.Type == DebriefTab.InitialAssessment).Cycles;
            ViewModel.CCFData = assessmentData.FirstOrDefault(d => d.Type == DebriefTab.CCF).Cycles;
            ViewModel.CompressionData = assessmentData.FirstOrDefault(d => d.Type == DebriefTab.Compressions).Cycles;
            ViewModel.VentilationData = assessmentData.FirstOrDefault(d => d.Type == DebriefTab.Ventilations).Cycles;

            RateChartUpperMaskYValue = ViewModel.RateChartUpperMaskYValue;
            RateChartLowerMaskYValue = ViewModel.RateChartLowerMaskYValue;
            CompressionsChartLowerMaskYValue = ViewModel.CompressionsChartLowerMaskYValue;
        }

        private async Task InitializeVideo(string videoPath = null, bool isPreloaded = false)
        {
            var libVLCLifeCycleManager = App.Container.Resolve<LibVLCLifeCycleManager>();

            libVLC = libVLCLifeCycleManager.LibVLC;

            mediaPlayer = new MediaPlayer(libVLC)
            {
                EnableHardwareDecoding = true
            };

            // The player is attached to the view before any media is loaded.
            VideoPlayer.MediaPlayer = mediaPlayer;

            await Task.Delay(500);

            if (sessionVideoItem == null)
            {
                // A null or empty path falls back to the session's own video; any other path is
                // turned into a Uri.
                sessionVideoItem = string.IsNullOrEmpty(videoPath) ? SessionRecordingManager.Selected.GetSessionVideo() : new Media(libVLC, new Uri(videoPath));
            }

            // The seek bar range is in seconds, the same unit that VideoPositionChangedAsync
            // writes into Value.
            SeekBarControl.Maximum = SessionRecordingManager.Selected.SavedSessionTime.TotalSeconds;

            mediaPlayer.TimeChanged += Video_TimeChanged;

            PlayButton.Source = "ic_pause_session.svg";

            mediaPlayer.Paused += MediaPlayer_Paused;
            mediaPlayer.Playing += MediaPlayer_Playing;
            mediaPlayer.Stopped += MediaPlayer_Stopped;

            Paused = false;

            // Play hands the item to the player. Pause and then PlayPause follow, and PlayPause
            // chooses play or pause from IsPlaying at that moment.
            mediaPlayer.Play(sessionVideoItem);
            mediaPlayer.Pause();
            PlayPause(1);
        }

        /// <summary>
        /// Keeps the chart centre between VideoStartDate and VideoStartDate plus TotalDuration and
        /// seeks the video inside that range. For a start at 10:00:00 and a total of 120 s, a
        /// centre of 09:59:55 resets the window to 09:59:50 to 10:00:10, a centre of 10:02:05
        /// resets it to 10:01:50 to 10:02:10, and a centre of 10:00:30 moves the seek bar to 30 and
        /// seeks to 30000 ms.
        /// </summary>
        private async void SynchronisationContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CenterTime changes count, and none while the seek bar is driving the window.
            if (e.PropertyName == "CenterTime" && !SeekBarChanging && previousCenterValue != SynchronisationContext.CenterTime)
            {
                var intervalWindow = TimeSpan.FromSeconds(IntervalWindow / 2);

                var sessionStartTime = VideoStartDate - intervalWindow;

                // Both sides subtract the same half window, so this branch is taken when the
                // centre is earlier than VideoStartDate.
                if (SynchronisationContext.CenterTime - intervalWindow < sessionStartTime)
                {
                    previousCenterValue = SynchronisationContext.CenterTime;

                    SynchronisationContext.Set(VideoStartDate - intervalWindow, VideoStartDate + intervalWindow);

                    var date = SynchronisationContext.CenterTime;
                }
                else if (SynchronisationContext.CenterTime > VideoStartDate + TimeSpan.FromSeconds(ViewModel.TotalDuration))
                {
                    var sessionEndTime = VideoStartDate + TimeSpan.FromSeconds(ViewModel.TotalDuration);

                    previousCenterValue = SynchronisationContext.CenterTime;

                    SynchronisationContext.Set(sessionEndTime - intervalWindow, sessionEndTime + intervalWindow);

                    var date = SynchronisationContext.CenterTime;
                }
                else
                {
                    try
                    {
                        // Set before the seek bar value changes, so SeekBarControl_ValueChanged
                        // does not reset the window; the finally block clears it even if the seek
                        // throws.
                        ChartPositionChanging = true;

                        var chartCenterTime = SynchronisationContext.CenterTime;

                        SeekBarControl.Value = (chartCenterTime - VideoStartDate).TotalSeconds;

                        SeekTo((long)TimeSpan.FromSeconds(SeekBarControl.Value).TotalMilliseconds);

                        previousCenterValue = SynchronisationContext.CenterTime;
                    }
                    finally
                    {
                        ChartPositionChanging = false;
                    }
                }
            }
        }

        private void MediaPlayer_Playing(object sender, EventArgs e)
        {
            // The handler touches bindable properties, so the work is moved to the main thread.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ViewModel.IsOverlayVisible = false;

                Paused = false;

                // A seek stored by a replay is made once the media plays again.
                if (hasToBeSeekTo >= 0)
                {
                    mediaPlayer.SeekTo(TimeSpan.FromMilliseconds(hasToBeSeekTo));
                    hasToBeSeekTo = -1;
                }
            });
        }

        /// <summary>
        /// Stopped and Paused both mark the page paused and show the play overlay.
        /// </summary>
        private void MediaPlayer_Stopped(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Paused = true;
                ViewModel.IsOverlayVisible = true;
            });
        }

        private void MediaPlayer_Paused(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Paused = true;
                ViewModel.IsOverlayVisible = true;
            });
        }

        /// <summary>
        /// Player time is ignored during a drag, and the update runs without being awaited.
        /// </summary>
        private void Video_TimeChanged(object sender, MediaPlayerTimeChangedEventArgs e)
        {
            if (!PositionChanging)
            {
                VideoPositionChangedAsync(sender, e).Forget();
            }
        }

        private async Task VideoPositionChangedAsync(object sender, MediaPlayerTimeChangedEventArgs e)
        {
            // Setting Value below raises SeekBarControl_ValueChanged, which moves the chart
            // window; this flag keeps the resulting CenterTime change from being turned back into
            // a seek.
            SeekBarChanging = true;

            var time = TimeSpan.FromMilliseconds(e.Time);

            // TimeChanged is raised off the UI thread, so the seek bar is moved on the main thread.
            await MainThread.InvokeOnMainThreadAsync(() => SeekBarControl.Value = time.TotalSeconds);

            await ChangeTimerPosition(time.TotalSeconds);

            SeekBarChanging = false;
        }

        /// <summary>
        /// Closing the modal makes OnDisappearing stop the player and restore the screen settings.
        /// </summary>
        private async void CloseButton_Tapped(object sender, EventArgs e)
        {
            await NavigationHelper.CloseModal();
        }

        private void VideoPlayer_Tapped(object sender, EventArgs e)
        {
            PlayPause();
        }

        private async void SeekBarControl_DragCompleted(object sender, EventArgs e)
        {
            var slider = sender as Xamarin.Forms.Slider;

            // One seek is made on release, at the slider value: 42.5 s becomes 42500 ms. Clearing
            // PositionChanging afterwards lets player time move the thumb again.
            SeekTo((long)TimeSpan.FromSeconds(slider.Value).TotalMilliseconds);

            PositionChanging = false;
        }

        private void SeekBarControl_DragStarted(object sender, EventArgs e)
        {
            PositionChanging = true;
        }

        /// <summary>
        /// Runs both for user drags and for values set by the player or a pan. It moves only the
        /// chart window, centred on the new value: with a start of 10:00:00 and a value of 30, the
        /// window is 10:00:20 to 10:00:40. It does not seek the video.
        /// </summary>
        private async void SeekBarControl_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (ChartPositionChanging)
            {
                return;
            }

            try
            {
                SeekBarChanging = true;

                var start = VideoStartDate + TimeSpan.FromSeconds(e.NewValue) - TimeSpan.FromSeconds(HalfIntervalWindow);
                var end = VideoStartDate + TimeSpan.FromSeconds(e.NewValue) + TimeSpan.FromSeconds(HalfIntervalWindow);

                SynchronisationContext.Set(start, end);

                var date = SynchronisationContext.CenterTime;

                await ChangeTimerPosition(e.NewValue);
            }
            finally
            {
                SeekBarChanging = false;
            }
        }

        private async Task ChangeTimerPosition(double time)
        {
            // The value passed in is in seconds.
            TimeSpan miliSeconds = TimeSpan.FromSeconds(time);

            // Hours come from TotalHours, so they are not limited to 0–23; 3725.5 s shows as
            // 1:02:05.50.
            var mainTimer = $"{(int)miliSeconds.TotalHours}:{miliSeconds.ToString(@"mm\:ss\.ff")}";

            // TimeChanged is raised off the UI thread, so the label is updated on the main thread.
            await MainThread.InvokeOnMainThreadAsync(() =>
            {
                Timer.Text = mainTimer;
                // The label slides in proportion to the seek bar value rather than the time
                // argument. For a container 840 wide and a value of 60 out of 120, it moves to x =
                // 400 over 30 ms.
                var translation = this.SeekBarContainer.Width - 40;
                var position = (this.SeekBarControl.Value / this.SeekBarControl.Maximum) * translation;
                this.Timer.TranslateTo(position, this.Timer.Y, 30);
            });
        }

        private void FullScreenIcon_Tapped(object sender, EventArgs e)
        {
            SetupDisplayMode(true);
        }

        private async void AnalyseVideo_Tapped(object sender, EventArgs e)
        {
            SetupDisplayMode(false);
            // The charts are refreshed 500 ms after the display mode switch, not at once.
            await Task.Delay(500);
            RefreshCharts();
        }

        private void RefreshCharts()
        {
            CompressionsChart.Refresh();
            VentilationsChart.Refresh();
            RateChart.Refresh();
            PausesAxis.Refresh();
            HandPositionAxis.Refresh();
        }

        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // Up scrolls to the end of GridContainer and down to its start; other directions do
            // nothing, and the scroll is not awaited.
            switch (e.Direction)
            {
                case SwipeDirection.Up:
                    DetailsScrollContainer.ScrollToAsync(GridContainer, ScrollToPosition.End, true);
                    break;

                case SwipeDirection.Down:
                    DetailsScrollContainer.ScrollToAsync(GridContainer, ScrollToPosition.Start, true);
                    break;
            }
        }

        private void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // The flag stays set for the whole pan, so seek bar updates during the drag do
                    // not reset the chart window.
                    ChartPositionChanging = true;
                    currentPanPosition = 0;
                    updatedCenterTime = SynchronisationContext.CenterTime;
                    break;

                case GestureStatus.Running:

                    if ((currentPanPosition > 0 && currentPanPosition < 0) || (currentPanPosition < 0 && currentPanPosition > 0))
                    {
                        currentPanPosition = 0;
                    }

                    // A drag across twice the chart width moves one interval window, and dragging
                    // left moves later. For a width of 400 and a TotalX of -200, the result is 200
                    // / 800 * 20 = 5 s.
                    var chartPosition = (-e.TotalX / (CompressionsChart.Width * 2)) * IntervalWindow;
                    // e.TotalX is cumulative from the start of the gesture, so the running value
                    // is turned into a per-update delta against the previous total, which
                    // currentPanPosition keeps. For a cumulative total of 2.5 s after a previous
                    // 1.0, the step applied is 1.5 s. The new centre is only accumulated here; the
                    // charts are not moved until the gesture completes, so a pan does not cause a
                    // series of Set calls.
                    updatedCenterTime += TimeSpan.FromSeconds(chartPosition - currentPanPosition);
                    currentPanPosition = chartPosition;

                    // The seek bar follows the pan; its ValueChanged handler returns early because
                    // ChartPositionChanging is set.
                    SeekBarControl.Value = (updatedCenterTime - VideoStartDate).TotalSeconds;

                    break;

                case GestureStatus.Completed:

                    // Applying the window here lets SynchronisationContext_PropertyChanged clamp
                    // the new centre or seek the video to it.
                    SynchronisationContext.Set(updatedCenterTime - TimeSpan.FromSeconds(HalfIntervalWindow), updatedCenterTime + TimeSpan.FromSeconds(HalfIntervalWindow));

                    ChartPositionChanging = false;
                    break;
            }
        }

        private void SeekTo(long milliseconds)
        {
            // An ended media item no longer takes a seek, so it is reloaded instead. Replay takes
            // whole seconds, so anything below a second is dropped. In the first half second the
            // media is not loaded yet, and the player, which holds nothing, ignores the seek.
            if (sessionVideoItem?.State == VLCState.Ended)
            {
                // For 42500 ms on an ended item, Replay receives 42, and 42000 ms is stored as the
                // pending seek.
                Replay((long)TimeSpan.FromMilliseconds(milliseconds).TotalSeconds);
            }
            else
            {
                var time = TimeSpan.FromMilliseconds(milliseconds);

                mediaPlayer.SeekTo(time);
            }
        }

        /// <summary>
        /// time is in whole seconds. The item is played from its start, and the target is left for
        /// MediaPlayer_Playing. withPause pauses straight after Play.
        /// </summary>
        private void Replay(long time = 0, bool withPause = false)
        {
            mediaPlayer.Play(sessionVideoItem);

            SeekAfterReplay((long)TimeSpan.FromSeconds(time).TotalMilliseconds);

            if (withPause)
            {
                mediaPlayer.Pause();
            }
        }

        private void PlayPause(double seconds = 0)
        {
            // An ended item is started again from zero, because plain Play would not restart it.
            // Before the media is loaded, Play finds nothing to play.
            if (sessionVideoItem?.State == VLCState.Ended)
            {
                Replay();
            }
            else if (mediaPlayer.IsPlaying)
            {
                mediaPlayer.Pause();
            }
            else
            {
                mediaPlayer.Play();
            }
        }

        private void SeekAfterReplay(long milliseconds)
        {
            // The target is only stored here; MediaPlayer_Playing seeks to it once the reloaded
            // media plays.
            hasToBeSeekTo = milliseconds;
        }
    }
}
