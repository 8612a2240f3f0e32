/*
 * Plays a session's highlights video with LibVLC on a landscape page, with a set of tips kept in
 * step with playback time. The constructor fills the tips list from SessionRecordingManager in
 * InitializeUI and creates the player in InitPlayer. InitPlayer queues InitializeVideo once on the
 * main thread. InitializeVideo picks or builds the highlights file, through CreateSomeHighlights
 * when needed, sets each tip's start time, binds the media and starts playback. The player's
 * TimeChanged event then maps the current position to a tip, and the buttons seek between tips.
 * OnDisappearing stops and disposes the player and restores the screen and status bar settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using FFImageLoading.Svg.Forms;
using LibVLCSharp.Shared;
using TeamReporter.App.Shared.Converters;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SummaryVideoNewPage
    {
        /// <summary>
        /// Set to false on the first InitPlayer call, so the video set-up is queued only once.
        /// </summary>
        private bool shouldPrepareVideo = true;

        /// <summary>
        /// Every tip for the session, in playback order; the tip navigation and position lookup all
        /// index into this list.
        /// </summary>
        private IList<TipModel> tips;

        /// <summary>
        /// The highlights Media that InitializeVideo or CreateSomeHighlights builds; Replay plays
        /// it again from the start.
        /// </summary>
        private Media sessionVideoItem;

        private TipModel currentTip;

        private int currentTipIndex = 0;

        private bool paused;
        private bool isFinished;
        private bool isLodaing;
        private bool isClosed;
        private LoadedSessionModel selectedModel;
        private bool isPreloaded;
        private LibVLC libVLC;
        private MediaPlayer mediaPlayer;
        private bool displayTipMessage = true;

        /// <summary>
        /// A null model means the video comes from the current recording session rather than a
        /// loaded session, so the loading state is shown at once.
        /// </summary>
        public SummaryVideoNewPage(LoadedSessionModel model = null, bool isPreloaded = false)
        {
            this.InitializeComponent();
            // Turned back off and the status bar shown again in OnDisappearing.
            DeviceDisplay.KeepScreenOn = true;
            App.Container.Resolve<IStatusBarService>().HideStatusBar();
            this.IsLandscapeMode = true;

            this.selectedModel = model;
            this.isPreloaded = isPreloaded;

            if (model == null)
            {
                this.IsLoading = true;
            }

            // InitializeUI is async void and assigns tips only after its awaited safe-area lookup,
            // so this call returns before tips is set.
            this.InitializeUI();

            // The returned Task is not awaited; the video itself is started later through the
            // dispatcher.
            this.InitPlayer();

            // Safe-area handling is turned off here; InitializeUI applies its own padding instead.
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<iOS>(), false);
        }

        public TipModel CurrentTip
        {
            get => currentTip;
            set
            {
                if (Equals(currentTip, value))
                {
                    return;
                }

                currentTip = value;
                OnPropertyChanged();
            }
        }

        public int CurrentTipIndex
        {
            get => currentTipIndex;
            set
            {
                if (currentTipIndex == value)
                {
                    return;
                }

                currentTipIndex = value;
                OnPropertyChanged();
            }
        }

        public bool DisplayTipMessage
        {
            get => displayTipMessage;
            set
            {
                if (displayTipMessage == value)
                {
                    return;
                }

                displayTipMessage = value;
                OnPropertyChanged();
            }
        }

        public bool Paused
        {
            get => paused;
            set
            {
                if (paused == value)
                {
                    return;
                }

                paused = value;
                OnPropertyChanged();
            }
        }

        public bool IsFinished
        {
            get => isFinished;
            set
            {
                if (isFinished == value)
                {
                    return;
                }

                isFinished = value;
                OnPropertyChanged();
            }
        }

        public bool IsLoading
        {
            get => isLodaing;
            set
            {
                if (isLodaing == value)
                {
                    return;
                }

                isLodaing = value;
                OnPropertyChanged();
            }
        }

        public bool IsClosed
        {
            get => isClosed;
            set
            {
                if (isClosed == value)
                {
                    return;
                }

                isClosed = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Yields an empty sequence when tips is null or has no items, and otherwise only the tips
        /// flagged as video tips.
        /// </summary>
        private IEnumerable<TipModel> VideoTips => this.tips is { Count: > 0 }
                ? this.tips.Where(t => t.IsVideoTip)
                : Enumerable.Empty<TipModel>();

        protected override void OnDisappearing()
        {
            // Set before the player is stopped, so any TimeChanged callback that still arrives
            // returns early in Video_PositionChanged.
            this.IsClosed = true;
            this.mediaPlayer?.Stop();
            this.mediaPlayer?.Dispose();
            DeviceDisplay.KeepScreenOn = false;
            App.Container.Resolve<IStatusBarService>().ShowStatusBar();

            base.OnDisappearing();
        }


        /// <summary>
        /// Returning true swallows the hardware back button, so the page closes only through the
        /// close button or the error dialog.
        /// </summary>
        protected override bool OnBackButtonPressed() => true;

        private async Task InitPlayer()
        {
            this.libVLC = new LibVLC();

            this.mediaPlayer = new MediaPlayer(this.libVLC)
            {
                Volume = 75
            };

            this.VideoPlayer.MediaPlayer = this.mediaPlayer;

            this.mediaPlayer.TimeChanged += this.Video_PositionChanged;

            this.mediaPlayer.Paused += this.MediaPlayer_Paused;
            this.mediaPlayer.Stopped += this.MediaPlayer_Stopped;
            this.mediaPlayer.Playing += this.MediaPlayer_Playing;

            if (this.shouldPrepareVideo)
            {
                this.shouldPrepareVideo = false;

                // The actual source is resolved later, in InitializeVideo: an empty HLS URL from
                // the model sends it to the local or download paths.
                this.Dispatcher.BeginInvokeOnMainThread(() =>
                {
                    this.InitializeVideo(this.selectedModel?.HighlightsVideoHlsUrl, this.isPreloaded).Forget();
                });
            }
        }

        private async void InitializeUI()
        {
            var safeArea = await GetSafeAreaAsync();
            // The safe area's top inset is applied as the left padding (Thickness takes left, top,
            // right, bottom), which matches the landscape layout the constructor requests.
            this.Padding = new Thickness(safeArea.Top, 0, 0, 0);
            PlayOverlay.BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            var scoreModel = SessionRecordingManager.Selected.CurrentSessionStatistic.SummaryStatisticTotalScore;
            // The tips depend on the session's total CPR score and flow fraction; their start
            // times are set later in InitializeVideo.
            this.tips = SessionRecordingManager.Selected.GetSummaryVideoTips(scoreModel.CprScore, scoreModel.FlowFraction);
        }

        /// <summary>
        /// Ensures a highlights video file exists and sets sessionVideoItem to it. A preloaded path
        /// is used as the local source file. Any other path is downloaded into the personal folder
        /// first. The highlights file is then cut from the source using the tips. With force set,
        /// cached files are deleted first so that everything is rebuilt.
        /// </summary>
        private async Task CreateSomeHighlights(string videoPath = null, bool isPreloaded = false, bool force = false)
        {
            string videoFilePath = string.Empty;
            string highlightsVideoFilePath = string.Empty;
            // The session id names the highlights when the source is preloaded; for downloads it
            // is replaced by the loader's name.
            var videoName = SessionRecordingManager.Selected.CurrentSessionData?.Id ?? Guid.NewGuid().ToString();

            if (isPreloaded)
            {
                videoFilePath = videoPath;
                // For a preloaded file, only the derived highlights file is deleted on force; the
                // source recording itself is kept.
                highlightsVideoFilePath = TipsVideoHelper.ToHighlightsPath(videoFilePath);
                if (force)
                {
                    if (File.Exists(highlightsVideoFilePath))
                    {
                        File.Delete(highlightsVideoFilePath);
                    }
                }
            }
            else
            {
                var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                var loader = new VideoLoader(videoPath);
                videoFilePath = Path.Combine(path, $"{loader.Name}.mp4");
                highlightsVideoFilePath = TipsVideoHelper.ToHighlightsPath(videoFilePath);
                if (force)
                {
                    if (File.Exists(videoFilePath))
                    {
                        File.Delete(videoFilePath);
                    }

                    if (File.Exists(highlightsVideoFilePath))
                    {
                        File.Delete(highlightsVideoFilePath);
                    }
                }

                // Nothing is downloaded when a highlights file from an earlier run already exists,
                // even if the raw download was deleted afterwards.
                if (!File.Exists(videoFilePath) && !File.Exists(highlightsVideoFilePath))
                {
                    try
                    {
                        // An HLS playlist is fetched as separate segment files and joined into one
                        // mp4 with FFmpeg; any other URL is saved directly.
                        if (videoPath.EndsWith("m3u8"))
                        {
                            var videos = await loader.LoadFilesFromPlaylistTo(path);
                            FFMpegHelper.Combine(videos, videoFilePath);
                        }
                        else
                        {
                            await loader.LoadFileTo(videoFilePath);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any download or combine failure surfaces as a WebException with the
                        // network error text, which InitializeVideo shows in its retry dialog.
                        throw new global::System.Net.WebException(SummaryResource.VideoProcessingErrorNetwork,
                            exception);
                    }
                }

                videoName = loader.Name;
            }

            var temporaryFiles = new List<string>();
            // Highlights are built only when the source exists and no highlights file does. Having
            // neither is treated as a network error. Having a source without highlights after that
            // point is treated as a processing error.
            if (File.Exists(videoFilePath) && !File.Exists(highlightsVideoFilePath))
            {
                try
                {
                    temporaryFiles = TipsVideoHelper.ProcessTipsToVideo(videoName, videoFilePath, this.tips);
                }
                catch (Exception exception)
                {
                    throw new FileNotFoundException(SummaryResource.VideoProcessingErrorProcessing,
                        exception);
                }
            }
            else if (!File.Exists(videoFilePath) && !File.Exists(highlightsVideoFilePath))
            {
                throw new global::System.Net.WebException(SummaryResource.VideoProcessingErrorNetwork);
            }
            else if (!File.Exists(highlightsVideoFilePath))
            {
                throw new global::System.IO.FileNotFoundException(SummaryResource.VideoProcessingErrorProcessing);
            }

            // A downloaded source is removed once the highlights exist, while a preloaded
            // recording stays on disk.
            if (File.Exists(videoFilePath) && !isPreloaded)
            {
                File.Delete(videoFilePath);
            }

            // ProcessTipsToVideo returns its intermediate files, which are deleted here; the list
            // stays empty when no processing ran.
            foreach (var temporaryFile in temporaryFiles)
            {
                if (File.Exists(temporaryFile))
                {
                    File.Delete(temporaryFile);
                }
            }

            this.sessionVideoItem = new Media(this.libVLC, new Uri(highlightsVideoFilePath));
        }

        /// <summary>
        /// A non-empty videoPath is played as given. Otherwise a model with an HTTP URL gets its
        /// video downloaded and cut. With no such URL, the current recording's cached highlights
        /// are used, or built if missing or when force is set.
        /// </summary>
        private async Task InitializeVideo(string? videoPath = null, bool isPreloaded = false, bool force = false)
        {
            this.IsLoading = true;
            // tips is assigned only after InitializeUI's awaited safe-area lookup, and the tip
            // loop below reads this.tips after this delay.
            await Task.Delay(1000);

            try
            {
                if (string.IsNullOrEmpty(videoPath))
                {
                    if (string.IsNullOrEmpty(this.selectedModel?.VideoHttpUrl))
                    {
                        // When the session data has no stored highlights path, it is derived from
                        // the raw recording's path.
                        var path = SessionRecordingManager.Selected.CurrentSessionData.HighlightVideoFilePath ?? TipsVideoHelper.ToHighlightsPath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath);
                        var localHighlightPath = App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(path);
                        if (File.Exists(localHighlightPath) && !force)
                        {
                            this.sessionVideoItem = new Media(this.libVLC, new Uri(localHighlightPath));
                        }
                        else
                        {
                            await this.CreateSomeHighlights(App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath), true, force: force);
                        }
                    }
                    else
                    {
                        await this.CreateSomeHighlights(this.selectedModel.VideoHttpUrl, force: force);
                    }
                }
                else
                {
                    this.sessionVideoItem = new Media(this.libVLC, new Uri(videoPath));
                }

                // Tips are laid end to end starting at 5 seconds: each tip starts where the
                // previous one's EndTimeStamp lies. For example, if the first tip ends at 15, the
                // second starts at 15.
                var oldDuration = 5d;
                foreach (var tip in this.tips)
                {
                    // An inactivity tip longer than 10 seconds is set to exactly 12, so a duration
                    // of 20 becomes 12, while one of 8 is left alone.
                    if (tip.HasInactivity && tip.Duration > 10)
                    {
                        tip.Duration = 12;
                    }
                    tip.StartTimeStamp = oldDuration;
                    oldDuration = tip.EndTimeStamp;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                var alertDialogService = App.Container.Resolve<IAlertDialogService>();
                // Confirming retries with force set, so cached and partial files are deleted and
                // rebuilt; declining closes the modal page.
                var reuslt = await Application.Current.MainPage.DisplayAlert(SummaryResource.VideoProcessingErrorTitle, string.Format(SummaryResource.VideoProcessingErrorText, e.Message), SummaryResource.VideoProcessingErrorPositive, SummaryResource.VideoProcessingErrorNegative);
                if (reuslt)
                {
                    this.InitializeVideo(videoPath, isPreloaded, force: true).Forget();
                }
                else
                {
                    NavigationHelper.CloseModal().Forget();
                }

                // Returns without binding media, so the player stays idle until the retry finishes
                // or the page closes.
                return;
            }

            // Sometimes updating other UI items will mess the media player for some reason (eg. will cause a black video).
            // After much headspinning we found that rebinding the .Media property again fixes the issue.

            this.CurrentTip = this.tips.FirstOrDefault();
            // Both the tip and its index are reset, so the previous and next buttons start from
            // the first tip.
            this.CurrentTipIndex = 0;
            this.mediaPlayer.Media = this.sessionVideoItem;

            // Cleared only on success; the catch path above leaves the loading state on while the
            // dialog or retry runs.
            this.IsLoading = false;

            this.EnsureIsPlaying();
        }

        /// <summary>
        /// Raised by the player, so the work that updates the bindable tip properties is posted to
        /// the main thread.
        /// </summary>
        private void Video_PositionChanged(object sender, MediaPlayerTimeChangedEventArgs e)
        {
            if (this.IsClosed)
            {
                return;
            }

            // The playback time is rounded to whole seconds before the tip lookup; for example,
            // 12,400 ms gives 12.
            var ms = Math.Round(TimeSpan.FromMilliseconds(e.Time).TotalSeconds);
            MainThread.BeginInvokeOnMainThread(() => this.UpdateTipByPosiiton(ms));
        }

        private void MediaPlayer_Playing(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PlayOverlay.IsVisible = false;
                ControlsOverlay.IsVisible = true;
            });
            // Unlike the paused handler, this sets Paused outside the main-thread block.
            this.Paused = false;
        }

        private void MediaPlayer_Stopped(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PlayOverlay.IsVisible = true;
                ControlsOverlay.IsVisible = false;
            });
        }

        private void MediaPlayer_Paused(object sender, EventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                PlayOverlay.IsVisible = true;
                // The play overlay and the controls both stay visible while paused, whereas
                // stopping hides the controls.
                ControlsOverlay.IsVisible = true;
                this.Paused = true;
            });
        }

        private async void CloseButton_Tapped(object sender, EventArgs e)
        {
            await NavigationHelper.CloseModal();
        }

        private void VideoPlayer_Tapped(object sender, EventArgs e)
        {
            // A tap pauses only while the last tip has not been reached; once IsFinished is set,
            // taps during playback do nothing.
            if (this.mediaPlayer.IsPlaying)
            {
                if (!this.IsFinished)
                {
                    this.Paused = true;
                    this.mediaPlayer.Pause();
                }
            }
            else
            {
                // An ended player cannot simply resume, so Replay starts the media again from the
                // beginning.
                if (this.mediaPlayer.State == VLCState.Ended)
                {
                    Replay();
                }
                else
                {
                    this.Paused = false;
                    this.mediaPlayer.Play();
                }
            }
        }

        private void PlayButton_Tapped(object sender, EventArgs e)
        {
            (sender as View).IsEnabled = false;
            // The tapped view stays disabled while the action runs and is enabled again at the
            // end.
            var button = sender as View;

            if (this.mediaPlayer.State == VLCState.Ended)
            {
                Replay();
            }
            else
            {
                if (this.mediaPlayer.IsPlaying)
                {
                    this.mediaPlayer.Pause();
                }
                else
                {
                    this.mediaPlayer.Play();
                }
            }

            // Any action from this button clears the finished state; UpdateTipByPosiiton sets it
            // again once the last tip is reached.
            this.IsFinished = false;
            button.IsEnabled = true;
        }

        private void PreviousTipButton_Tapped(object sender, EventArgs e)
        {
            (sender as View).IsEnabled = false;
            var button = sender as View;
            // Going back clears the finished state, so taps on the video can pause it again.
            this.IsFinished = false;
            this.CurrentTip = this.GetPreviousAvailableTip();
            this.SeekTo((long)TimeSpan.FromSeconds(this.CurrentTip.StartTimeStamp).TotalMilliseconds);
            button.IsEnabled = true;
        }
        /// <summary>
        /// Moving forward past the last tip stays on the last tip and seeks to its start again.
        /// </summary>
        private void NextTipButton_Tapped(object sender, EventArgs e)
        {
            (sender as View).IsEnabled = false;
            var button = sender as View;
            this.CurrentTip = this.GetNextAvailableTip();
            this.SeekTo((long)TimeSpan.FromSeconds(this.CurrentTip.StartTimeStamp).TotalMilliseconds);
            button.IsEnabled = true;
        }

        private TipModel GetNextAvailableTip()
        {
            TipModel tip = null;

            // With three tips and an index of 2, the else branch returns the last tip and the
            // index stays 2.
            if (this.CurrentTipIndex < this.tips.Count - 1)
            {
                tip = this.tips[this.CurrentTipIndex + 1];
            }
            else
            {
                tip = this.tips.Last();
            }

            this.CurrentTipIndex = this.tips.IndexOf(tip);
            return tip;
        }

        private TipModel GetPreviousAvailableTip()
        {
            TipModel tip = null;

            if (this.CurrentTipIndex > 0)
            {
                tip = this.tips[this.CurrentTipIndex - 1];
            }
            else
            {
                // At the first tip this returns the current tip, so the seek restarts it rather
                // than moving back.
                tip = this.CurrentTip;
            }

            this.CurrentTipIndex = this.tips.IndexOf(tip);
            return tip;
        }

        private void SeekTo(long milliseconds)
        {
            // Sets the LibVLC playback time in milliseconds; TimeChanged then brings the displayed
            // tip up to date.
            this.mediaPlayer.Time = milliseconds;
        }

        /// <summary>
        /// Returns the tip whose [StartTimeStamp, EndTimeStamp) span holds the position. Positions
        /// in no span keep the current tip, for example before the first tip's start at 5 seconds.
        /// </summary>
        private TipModel UpdateTipByPosiiton(double position)
        {
            var newTip = this.CurrentTip;
            // Playback counts as finished once it is more than a second into the last tip; for
            // example, a last tip starting at 40 is finished at 42.
            if (newTip != null && this.tips.Last() == newTip && position > (newTip.StartTimeStamp + 1))
            {
                this.IsFinished = true;
            }

            if (newTip != null && (position >= newTip.StartTimeStamp && position < newTip.EndTimeStamp))
            {
                return newTip;
            }

            // When several spans overlap, the earliest tip in the list that contains the position
            // wins.
            newTip = this.tips.FirstOrDefault(a => position >= a.StartTimeStamp && position < a.EndTimeStamp);

            if (newTip != null)
            {
                this.CurrentTipIndex = this.tips.IndexOf(newTip);
                this.CurrentTip = newTip;
                return newTip;
            }

            return this.CurrentTip;
        }

        private void Replay()
        {
            // Playing the media again restarts it from the beginning, and the tip display goes
            // back to the first tip.
            this.mediaPlayer.Play(this.sessionVideoItem);
            this.CurrentTip = this.tips.FirstOrDefault();
            this.CurrentTipIndex = this.tips.IndexOf(this.CurrentTip);

            this.EnsureIsPlaying();
        }

        private void EnsureIsPlaying(double seconds = 0)
        {
            // Play is called only when the player is idle, and any exception it throws is ignored.
            if (!this.mediaPlayer.IsPlaying)
            {
                try
                {
                    this.mediaPlayer.Play();
                }
                catch
                {
                    /* silent fail */
                }
            }
        }
    }
}
