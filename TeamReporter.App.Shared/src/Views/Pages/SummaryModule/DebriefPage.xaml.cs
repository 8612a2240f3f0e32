/*
 * Shows the debrief after a resuscitation session: a carousel of five tabs, a performance level
 * worked out from the session score, and two video previews that open full video pages when
 * tapped. The parameterless constructor covers the session just recorded in
 * SessionRecordingManager.Selected. It reads the local video file and starts building the
 * highlight video in the background if it is not ready yet. The other constructor covers a session
 * loaded from a list and uses its remote video addresses. Both set the carousel titles, call
 * InitializeUI and bind a DebriefViewModel. The tap handlers check the processing state before
 * they navigate.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using Microsoft.AppCenter.Crashes;
using PanCardView;
using PanCardView.EventArgs;
using TeamReporter.App.Shared.ViewModels.SummaryModule;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.Development;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using MediaManager;
using MediaManager.Forms;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebriefPage : BaseContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Video file size in whole megabytes, appended to the play-button analytics event; a
        /// session loaded from a URL reports 0.
        /// </summary>
        private long videoSize;
        private DebriefViewModel viewModel;
        /// <summary>
        /// HLS address of a loaded session's video, set only by the details constructor and opened
        /// by VideoAnalyze_Tapped.
        /// </summary>
        private string analyzeVideoUrl;
        /// <summary>
        /// Assigned only by the details constructor; passed on to the highlight video page and the
        /// debug info page.
        /// </summary>
        private LoadedSessionModel selectedSession;
        private PerformanceLevel performanceLevel;
        private bool videoIsProccessing;
        private bool isDetailsPage;
        private string sessionId;
        private IEnumerable<string> carouselTabs;

        /// <summary>
        /// Each bindable property here returns early on an equal value, so bindings are notified
        /// only on a real change.
        /// </summary>
        public PerformanceLevel PerformanceLevel
        {
            get => performanceLevel;
            set
            {
                if (performanceLevel == value)
                {
                    return;
                }
                performanceLevel = value;
                OnPropertyChanged(nameof(PerformanceLevel));
            }
        }

        public bool VideoIsProccessing
        {
            get => videoIsProccessing;
            set
            {
                if (videoIsProccessing == value)
                    return;
                videoIsProccessing = value;
                OnPropertyChanged(nameof(VideoIsProccessing));
            }
        }

        public bool IsDetailsPage
        {
            get => isDetailsPage;
            set
            {
                if (isDetailsPage == value)
                    return;
                isDetailsPage = value;
                OnPropertyChanged(nameof(IsDetailsPage));
            }
        }

        public string SessionId
        {
            get => sessionId;
            set
            {
                // Ordinal comparison, so a change in letter case counts as a new id; null against
                // null counts as equal.
                if (string.Equals(sessionId, value,StringComparison.Ordinal))
                    return;
                sessionId = value;
                OnPropertyChanged(nameof(SessionId));
            }
        }

        public IEnumerable<string> CarouselTabs
        {
            get => carouselTabs;
            set
            {
                // List<string> does not override Equals, so a new list with the same titles still
                // counts as a change.
                if (Equals(carouselTabs, value))
                    return;
                carouselTabs = value;
                // The command is notified as well because its getter builds a new Command on each
                // read, so bindings fetch a fresh one that looks up titles in the new tabs.
                OnPropertyChanged(nameof(OnCarouselTitleSelectCommand));
                OnPropertyChanged(nameof(CarouselTabs));
            }
        }

        /// <summary>
        /// Maps a tapped tab title to a carousel position; for example, the compressions title is
        /// at index 2, so the third card is shown. An empty title or one not in CarouselTabs does
        /// nothing.
        /// </summary>
        public ICommand OnCarouselTitleSelectCommand =>  new Command<string>((item) =>
        {
            if (string.IsNullOrEmpty(item))
                return;
            var resolvedIndex = CarouselTabs.IndexOf(item);
            if (resolvedIndex == -1)
                return;
            CarouselView.SelectedIndex = resolvedIndex;
        });

        /// <summary>
        /// Live debrief for the session that was just recorded.
        /// </summary>
        public DebriefPage()
        {
            carouselTabs = new List<string>
            {
                SummaryResource.SessionSummaryTabTitle,
                SummaryResource.SessionInitialAssessmentTabTitle,
                SummaryResource.SessionCompressionsTabTitle,
                SummaryResource.SessionVentialtionsTabTitle,
                SummaryResource.SessionChestCompressionFractionTabTitle
            };
            InitializeComponent();
            Title = SummaryResource.DebriefTitle;
            InitializeUI();

            // PrepareLocalVideo is async void and returns to the caller at its first await, so
            // construction goes on while frames load.
            PrepareLocalVideo();
            // The highlight video is built on a thread-pool task that is not awaited; until its
            // state is Ready, the play tap and the live Exit tap do nothing.
            if (SessionRecordingManager.Selected.HightlightVideoState != HightlightVideoState.Ready)
            {
                Task.Run(() =>
                {
                    SessionRecordingManager.Selected.ProcessHighlightVideo();
                }).Forget();
            }

            // false marks this as the live debrief, not the details page, and no session id is
            // passed.
            BindingContext = viewModel = new DebriefViewModel(SessionRecordingManager.Selected, false, "");
        }

        /// <summary>
        /// Details view for a previously loaded session; it dereferences loadedSessionModel, so
        /// that argument must not be null.
        /// </summary>
        public DebriefPage(LoadedSessionModel loadedSessionModel, SessionRecordingManager sessionData)
        {
            carouselTabs = new List<string>
            {
                SummaryResource.SessionSummaryTabTitle,
                SummaryResource.SessionInitialAssessmentTabTitle,
                SummaryResource.SessionCompressionsTabTitle,
                SummaryResource.SessionVentialtionsTabTitle,
                SummaryResource.SessionChestCompressionFractionTabTitle
            };
            InitializeComponent();
            IsDetailsPage = true;
            // While the server still processes the session, both video taps return early.
            VideoIsProccessing = loadedSessionModel.IsProccessing;
            analyzeVideoUrl = loadedSessionModel.VideoHlsUrl;
            SessionId = loadedSessionModel.SessionId;
            Title = SummaryResource.DetailsTitle;

            // The summary video is configured from the limits of SessionRecordingManager.Selected,
            // not from sessionData.
            ManikinManager.Current.ConfigureSummaryVideo(SessionRecordingManager.Selected.SessionLimitsSettings);

            InitializeUI();
            InitializeSelectedSessionPreviewImage(loadedSessionModel);
            BindingContext = viewModel = new DebriefViewModel(sessionData, IsDetailsPage, loadedSessionModel.SessionId);
            selectedSession = loadedSessionModel;
        }

        /// <summary>
        /// Returning false lets the platform handle back navigation on the details page; returning
        /// true consumes the press, so the live debrief can only be left through Exit_Tapped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(IsDetailsPage)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed here and removed in OnDisappearing, so one handler is attached per
            // appearance.
            CarouselView.ItemSwiped += TrackSwipeEvent;
            // Media playback is stopped only when no session is pending; any exception from
            // stopping is ignored.
            if (!Preferences.Get(ApplicationPreferences.HasPendingSession, false))
            {
                try
                {
                    CrossMediaManager.Current.MediaPlayer.Stop();
                }
                catch 
                {

                }
            }
            // Scrolls the label strip to the stored tab, which InitializeUI resets to 0 when the
            // page is built.
            LabeledCarouselIndicator.ScrollToCurrentPosition(MenuManager.Current.CurrentDebriefTab);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            CarouselView.ItemSwiped -= TrackSwipeEvent;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Repeated after each layout pass, because the scroll position depends on the size
            // just allocated.
            LabeledCarouselIndicator.ScrollToCurrentPosition(MenuManager.Current.CurrentDebriefTab);
        }

        private void InitializeUI()
        {
            // Black at 60% opacity behind the preview images and their overlays.
            ImageContainer.BackgroundColor = Color.FromRgba(0f, 0f, 0f, 0.6f);
            AnalyzeImageContainer.BackgroundColor = Color.FromRgba(0f, 0f, 0f, 0.6f);
            PreviewOverlay.BackgroundColor = Color.FromRgba(0f, 0f, 0f, 0.6f);
            AnalyzeOverlay.BackgroundColor = Color.FromRgba(0f, 0f, 0f, 0.6f);
            ProccessingOverlay.BackgroundColor = Color.FromRgba(255f, 255f, 255f, 0.7f);

            MenuManager.Current.CurrentDebriefTab = 0;

            // When the session or its statistics are missing, the chain yields null and the helper
            // receives 0 for both CPR score and flow fraction.
            var totalScore = SessionRecordingManager.Selected?.CurrentSessionStatistic?.SummaryStatisticTotalScore;
            PerformanceLevel = SummaryStatisticHelper.GetPerformanceLevel(totalScore?.CprScore ?? 0, totalScore?.FlowFraction ?? 0);
        }

        private async void PrepareLocalVideo()
        {
            try
            {
                var fileService = App.Container.Resolve<IDeviceStorageService>();
                // The stored path is resolved against device storage; FileInfo.Length throws if
                // the file is missing, which the catch below handles.
                var analyzeFileName = new FileInfo(fileService.GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath));
                PreparePreviewImages(await CrossMediaManager.Current.Extractor.CreateMediaItem(analyzeFileName));
                // Bytes are reduced to whole megabytes by integer division: 5,500,000 bytes gives
                // 5371 KB and then 5 MB.
                this.videoSize = analyzeFileName.Length / 1024 / 1024;

            }
            catch (Exception )
            {
                // Any failure, including a missing file, is reported to App Center with the
                // resolved path, and the preview images stay unset.
                Crashes.TrackError(new Exception(string.Format("No Video Found: {0}", App.Container.Resolve<IDeviceStorageService>().GetLocalFilePath(SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath))));
            }
        }

        private async void InitializeSelectedSessionPreviewImage(LoadedSessionModel session)
        {
            try
            {
                PreparePreviewImages(await CrossMediaManager.Current.Extractor.CreateMediaItem(session.VideoHttpUrl));
                // A remote file's size is not known, so the play event logs "0 Mb".
                this.videoSize = 0;

            }
            catch 
            {
            }
        }

        private async void PreparePreviewImages(MediaManager.Library.IMediaItem analyzeVideo)
        {
            // The frame at 1 second becomes the highlight preview.
            var image = await CrossMediaManager.Current.Extractor.GetVideoFrame(analyzeVideo, TimeSpan.FromSeconds(1));
            // try to extract 10 seconds frame if analyze session more then 10 seconds
            var analyze = viewModel.SummaryQCPRStatistic.TotalSessionDuration > 10000 ? await CrossMediaManager.Current.Extractor.GetVideoFrame(analyzeVideo, TimeSpan.FromSeconds(10)) :
                await CrossMediaManager.Current.Extractor.GetVideoFrame(analyzeVideo, TimeSpan.FromSeconds(1));
            // Both frames are converted to image sources and assigned directly to the two preview
            // images.
            var analyzeReviewImage = image.ToImageSource();
            var analyzeVideoFrameImage = analyze.ToImageSource();
            PreviewImage.Source = analyzeReviewImage;
            AnalyzeImage.Source = analyzeVideoFrameImage;
        }

        private async void HighlightVideo_Tapped(object sender, EventArgs e)
        {
            // Playback opens only when the server is not processing and the local highlight video
            // is Ready; otherwise the tap is ignored.
            if (VideoIsProccessing || SessionRecordingManager.Selected.HightlightVideoState != HightlightVideoState.Ready)
                return;

            AnalyticProvider.TrackEvent("DebriefPage", InteractionType.Press, "Play Button", EventType.UserInteraction, $"{videoSize} Mb");
            // selectedSession is passed as is; on the live debrief it was never assigned.
            await NavigationHelper.OpenModal(new SummaryVideoNewPage(selectedSession, false));
        }

        private async void VideoAnalyze_Tapped(object sender, EventArgs e)
        {
            if (VideoIsProccessing)
                return;

            // Opens the review page with the address taken from the loaded session.
            await NavigationHelper.OpenModal(new SummaryVideoReviewPage(analyzeVideoUrl, false));
        }

        /// <summary>
        /// Logs each swipe with the runtime type name of the swiped card's item.
        /// </summary>
        private void TrackSwipeEvent(object sender, ItemSwipedEventArgs e)
            => AnalyticProvider.TrackEvent(nameof(DebriefPage), InteractionType.Swipe, e.Item.GetType().Name, EventType.UserInteraction);

        /// <summary>
        /// The details page pops itself; the live debrief starts save-and-exit only when the
        /// highlight video is Ready and otherwise ignores the tap.
        /// </summary>
        private void Exit_Tapped(object sender, EventArgs e)
        {
            if(IsDetailsPage)
            {
                Navigation.PopAsync().Forget();
            }
            else
            {
                if(SessionRecordingManager.Selected.HightlightVideoState == HightlightVideoState.Ready)
                {
                    HandleSaveAndExitEvent().Forget();
                }
            }
        }

        private void DebugInfo_Tapped(object sender, EventArgs e)
        {
            // Opens the event info page for selectedSession without awaiting the navigation.
            NavigationHelper.RedirectToPage(new SessionEventInfoPage(selectedSession)).Forget();
        }
    }
}
