/*
 * A view model for a development screen that shows the timing, performance level and tips of the
 * session in SessionRecordingManager.Selected, and offers commands to export that session or show
 * its score. Initilize fills the display properties from the selected recording's
 * CurrentSessionData and CurrentSessionStatistic. The two plain commands switch between an events
 * view and a tips view by setting two flags to opposite values. The export and score commands pass
 * SessionRecordingManager.Selected straight to SessionParsingHelper or to an alert. The upload
 * command also needs SelectedSession to be set first, because it reads its VideoHttpUrl directly.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Performance;
using MvvmHelpers.Commands;
using Newtonsoft.Json;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SessionFeedModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using Xamarin.Forms;
using Command = MvvmHelpers.Commands.Command;

namespace TeamReporter.App.Shared.ViewModels.Development
{
    public class SessionEventInfoViewModel : BaseViewModel
    {
        private LoadedSessionModel _selectedSession;
        private long _sessionDuration;
        private string _manikinSessionStartTime;
        private string _videoSessionStartTime;
        private PerformanceLevel _performanceLevel;
        private bool _isEventAvailable;
        private bool _isTipsAvailable;
        private ObservableCollection<TipModel> _tips;
        private Command _selectedEventCommand;
        private Command _selectedTipsCommand;
        private AsyncCommand _uploadFakeSessionCommand;
        private AsyncCommand _eventsToJsonCommand;
        private AsyncCommand _eventsToXlsCommand;
        private AsyncCommand _eventsToXmlCommand;
        private AsyncCommand _sessionToSssCommand;
        private AsyncCommand _sessionScoreCommand;

        /// <summary>
        /// Used in Initilize on UTC times, so both start times show hours, minutes and seconds of
        /// the UTC clock, whatever the device's time zone.
        /// </summary>
        private const string TimeFormat = @"hh:mm:ss";

        public LoadedSessionModel SelectedSession
        {
            get => _selectedSession;
            set
            {
                // Every setter in this class returns early when the value is equal, so bindings
                // get PropertyChanged only on a real change; here that compares references unless
                // LoadedSessionModel overrides Equals.
                if (Equals(_selectedSession, value)) return;
                _selectedSession = value;
                OnPropertyChanged(nameof(SelectedSession));
            }
        }

        public long SessionDuration
        {
            get => _sessionDuration;
            set
            {
                if (_sessionDuration == value) return;
                _sessionDuration = value;
                OnPropertyChanged(nameof(SessionDuration));
            }
        }

        public string ManikinSessionStartTime
        {
            get => _manikinSessionStartTime;
            set
            {
                // Ordinal comparison is case-sensitive and ignores culture, so strings that differ
                // only in case still count as a change.
                if (string.Equals(_manikinSessionStartTime, value, System.StringComparison.Ordinal)) return;
                _manikinSessionStartTime = value;
                OnPropertyChanged(nameof(ManikinSessionStartTime));
            }
        }

        public string VideoSessionStartTime
        {
            get => _videoSessionStartTime;
            set
            {
                if (string.Equals(_videoSessionStartTime, value, System.StringComparison.Ordinal)) return;
                _videoSessionStartTime = value;
                OnPropertyChanged(nameof(VideoSessionStartTime));
            }
        }

        public PerformanceLevel PerformanceLevel
        {
            get => _performanceLevel;
            set
            {
                if (_performanceLevel == value) return;
                _performanceLevel = value;
                OnPropertyChanged(nameof(PerformanceLevel));
            }
        }

        /// <summary>
        /// Both flags start false, so the page shows neither panel until a view-selection command
        /// runs; after that, OnSelectedEvent and OnSelectedTips keep them opposite.
        /// </summary>
        public bool IsEventAvailable
        {
            get => _isEventAvailable;
            set
            {
                if (_isEventAvailable == value) return;
                _isEventAvailable = value;
                OnPropertyChanged(nameof(IsEventAvailable));
            }
        }

        public bool IsTipsAvailable
        {
            get => _isTipsAvailable;
            set
            {
                if (_isTipsAvailable == value) return;
                _isTipsAvailable = value;
                OnPropertyChanged(nameof(IsTipsAvailable));
            }
        }

        /// <summary>
        /// Initilize replaces the whole collection, so bindings are notified through this property
        /// changing rather than through collection events.
        /// </summary>
        public ObservableCollection<TipModel> Tips
        {
            get => _tips;
            set
            {
                if (Equals(_tips, value)) return;
                _tips = value;
                OnPropertyChanged(nameof(Tips));
            }
        }

        public Command SelectedEventCommand
        {
            get => _selectedEventCommand;
            set
            {
                if (Equals(_selectedEventCommand, value)) return;
                _selectedEventCommand = value;
                OnPropertyChanged(nameof(SelectedEventCommand));
            }
        }

        public Command SelectedTipsCommand
        {
            get => _selectedTipsCommand;
            set
            {
                if (Equals(_selectedTipsCommand, value)) return;
                _selectedTipsCommand = value;
                OnPropertyChanged(nameof(SelectedTipsCommand));
            }
        }

        public AsyncCommand UploadFakeSessionCommand
        {
            get => _uploadFakeSessionCommand;
            set
            {
                if (Equals(_uploadFakeSessionCommand, value)) return;
                _uploadFakeSessionCommand = value;
                OnPropertyChanged(nameof(UploadFakeSessionCommand));
            }
        }

        public AsyncCommand EventsToJsonCommand
        {
            get => _eventsToJsonCommand;
            set
            {
                if (Equals(_eventsToJsonCommand, value)) return;
                _eventsToJsonCommand = value;
                OnPropertyChanged(nameof(EventsToJsonCommand));
            }
        }

        public AsyncCommand EventsToXlsCommand
        {
            get => _eventsToXlsCommand;
            set
            {
                if (Equals(_eventsToXlsCommand, value)) return;
                _eventsToXlsCommand = value;
                OnPropertyChanged(nameof(EventsToXlsCommand));
            }
        }

        public AsyncCommand EventsToXmlCommand
        {
            get => _eventsToXmlCommand;
            set
            {
                if (Equals(_eventsToXmlCommand, value)) return;
                _eventsToXmlCommand = value;
                OnPropertyChanged(nameof(EventsToXmlCommand));
            }
        }

        public AsyncCommand SessionToSSJCommand
        {
            get => _sessionToSssCommand;
            set
            {
                if (Equals(_sessionToSssCommand, value)) return;
                _sessionToSssCommand = value;
                OnPropertyChanged(nameof(SessionToSSJCommand));
            }
        }

        public AsyncCommand SessionScoreCommand
        {
            get => _sessionScoreCommand;
            set
            {
                if (Equals(_sessionScoreCommand, value)) return;
                _sessionScoreCommand = value;
                OnPropertyChanged(nameof(SessionScoreCommand));
            }
        }

        /// <summary>
        /// Only wires the commands; no session data is read here, and the display properties stay
        /// at their defaults until Initilize runs.
        /// </summary>
        public SessionEventInfoViewModel()
        {
            SelectedEventCommand = new Command(OnSelectedEvent);
            SelectedTipsCommand = new Command(OnSelectedTips);
            UploadFakeSessionCommand = new AsyncCommand(OnUploadFakeSessionAsync);

            EventsToJsonCommand = new AsyncCommand(ConvertEventsToJsonAsync);
            EventsToXlsCommand = new AsyncCommand(ConvertEventsToXlsAsync);
            EventsToXmlCommand = new AsyncCommand(ConvertEventsToXmlAsync);

            SessionToSSJCommand = new AsyncCommand(GenerateSSJAsync);
            SessionScoreCommand = new AsyncCommand(GetSessionScoreAsync);
        }

        /// <summary>
        /// Performance level and tips come from the same CprScore and FlowFraction pair, so they
        /// always describe the same total score; SessionDuration copies LengthOfEpisode unchanged.
        /// </summary>
        protected override void Initilize()
        {
            var session = SessionRecordingManager.Selected.CurrentSessionData;
            // The video start uses SessionStartTime and the manikin start uses
            // FirstEventStartTime, so the two displayed times can differ by the gap before the
            // first event.
            VideoSessionStartTime = session.SessionStartTime.UtcDateTime.ToString(TimeFormat);
            ManikinSessionStartTime = session.FirstEventStartTime.UtcDateTime.ToString(TimeFormat);
            SessionDuration = session.EpisodeDuration.LengthOfEpisode;

            var totalScore = SessionRecordingManager.Selected.CurrentSessionStatistic.SummaryStatisticTotalScore;
            PerformanceLevel = SummaryStatisticHelper.GetPerformanceLevel(totalScore.CprScore, totalScore.FlowFraction);

            var tipsResult = SessionRecordingManager.Selected.GetSummaryVideoTips(totalScore.CprScore, totalScore.FlowFraction);
            Tips = new ObservableCollection<TipModel>(tipsResult);
        }

        #region Events
        private void OnSelectedTips(object obj)
        {
            IsEventAvailable = false;
            IsTipsAvailable = true;
        }

        private void OnSelectedEvent(object obj)
        {
            IsEventAvailable = true;
            IsTipsAvailable = false;
        }

        [AsyncErrorHandler]
        private async Task OnUploadFakeSessionAsync()
        {
            // Any failure in the download, the path assignment or the start of the upload is
            // swallowed; finally still clears IsBusy so the busy indicator never stays on.
            try
            {
                IsBusy = true;
                // The file name is the SessionId's hash code plus an extension, for example a hash
                // of 12345 gives 12345.mp4.
                var videoFilePath = await SessionUploadingManager.Current.SaveVideo($"{SelectedSession?.SessionId?.GetHashCode()}.mp4", SelectedSession.VideoHttpUrl);
                SessionRecordingManager.Selected.CurrentSessionData.VideoFilePath = videoFilePath;

                // The highlight file is downloaded from the same VideoHttpUrl as the main video,
                // only under a name with a _highlight suffix.
                var highlightVideoPath = await SessionUploadingManager.Current.SaveVideo($"{SelectedSession?.SessionId?.GetHashCode()}_highlight.mp4", SelectedSession.VideoHttpUrl);
                SessionRecordingManager.Selected.CurrentSessionData.HighlightVideoFilePath = highlightVideoPath;

                // Both paths must be written to CurrentSessionData before this call, because
                // Upload receives the whole selected recording; it is not awaited, so IsBusy
                // clears and navigation starts before the upload ends.
                SessionUploadingManager.Current.Upload(SessionRecordingManager.Selected, $"Fake Uploaded {SelectedSession.SessionId}", false).Forget();

                // Navigation is also fire-and-forget, so its errors are not caught by the
                // surrounding catch.
                NavigationHelper.RedirectToPage(new SessionLandingPage()).Forget();
            }
            catch
            {
                //ignored
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Each export method returns the helper's task directly, so the AsyncCommand awaits the
        /// export itself.
        /// </summary>
        private Task ConvertEventsToJsonAsync()
        {
            return SessionParsingHelper.EventsToJson(SessionRecordingManager.Selected);
        }

        private Task ConvertEventsToXlsAsync()
        {
            return SessionParsingHelper.EventsToXsl(SessionRecordingManager.Selected);
        }

        private Task ConvertEventsToXmlAsync()
        {
            return SessionParsingHelper.GenerateSessionXml(SessionRecordingManager.Selected);
        }

        private Task GenerateSSJAsync()
        {
            return SessionParsingHelper.SessionToSSJ(SessionRecordingManager.Selected);
        }

        private Task GetSessionScoreAsync()
        {
            // The score object is serialized as indented JSON and shown as the alert's message
            // text; the returned task ends when the user taps OK.
            return Application.Current.MainPage.DisplayAlert("Session Score", JsonConvert.SerializeObject(SessionRecordingManager.Selected.CurrentSessionData.Score, Formatting.Indented), "OK");
        }
        #endregion
    }
}
