/*
 * Shows the summary of one recorded session and keeps a flag for whether its highlight video can
 * be shown. On construction it asks the given SessionRecordingManager to refresh the improvement
 * tip and pauses. It then copies each summary section of the current statistic into its own
 * bindable property. It listens to the manager's PropertyChanged and runs that handler once
 * straight away, so the video flag follows the manager's video state from the start. Two commands
 * are bound: one restarts highlight video processing, the other confirms deletion and navigates
 * back to a new landing page.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using MvvmHelpers.Commands;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Models.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;

namespace TeamReporter.App.Shared.ViewModels.SummaryModule
{
    public class DebriefViewModel : BaseViewModel
    {
        private readonly IAlertDialogService alertDialogService;
        /// <summary>
        /// Replaced with a new source on every discard attempt, and its token is handed to the
        /// confirmation dialog; nothing in this class calls Cancel on it.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// Kept so the property-changed handler can read HightlightVideoState; the handler reads
        /// this field and never uses its sender argument.
        /// </summary>
        private SessionRecordingManager sessionsData;
        private bool isHightlightVideoEnabled;

        public bool IsHightlightVideoEnabled
        {
            get => isHightlightVideoEnabled;
            set
            {
                // Skips the notification when the value is unchanged, so repeated Processing or
                // Failed events raise no extra PropertyChanged.
                if (isHightlightVideoEnabled == value) return;
                isHightlightVideoEnabled = value;
                OnPropertyChanged();
            }
        }

        private Command retryVideoProccesingCommand;
        private AsyncCommand discardSessionCommand;
        
        /// <summary>
        /// Like the other bindable properties here, the setter raises PropertyChanged only when
        /// Equals reports a different value.
        /// </summary>
        public Command RetryVideoProccesingCommand
        {
            get => retryVideoProccesingCommand;
            set
            {
                if (Equals(retryVideoProccesingCommand, value))
                    return;

                retryVideoProccesingCommand = value;
                OnPropertyChanged();
            }
        }

        public AsyncCommand DiscardSessionCommand
        {
            get => discardSessionCommand;
            set
            {
                if (Equals(discardSessionCommand, value))
                    return;

                discardSessionCommand = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// App.Container must already be built, because the dialog service is resolved before any
        /// data is read; sessionId defaults to an empty string.
        /// </summary>
        public DebriefViewModel(SessionRecordingManager sessionData, bool isDetailsPage=false, string sessionId = "")
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
            // InitializeData contains no await, so it runs to completion before the constructor
            // returns and every property is set once construction ends.
            InitializeData(sessionData, isDetailsPage, sessionId);
        }

        private async void InitializeData(SessionRecordingManager sessionData, bool isDetailsPage, string sessionId)
        {
            sessionsData = sessionData;

            // These two updates run on the current statistic before its sections are read below.
            sessionData.UpdateStatisticTipForImprovement(sessionData.CurrentSessionStatistic, sessionData.CurrentSessionData.Score);
            sessionData.UpdatePauses(sessionData.CurrentSessionStatistic);
            
            var resultStatistic = sessionData.CurrentSessionStatistic;
            
            TotalScoreStatistic = resultStatistic.SummaryStatisticTotalScore;

            // These values are set on the model after it has been assigned, so this view model
            // raises no PropertyChanged for them.
            TotalScoreStatistic.IsDetailsPage = isDetailsPage;
            TotalScoreStatistic.SessionId = sessionId;

            SummaryStatisticAssessment = resultStatistic.SummaryStatisticAssessment;
            CompressionStatistic = resultStatistic.SummaryStatisticCompression;
            VentilationStatistic = resultStatistic.SummaryStatisticVentilation;
            SessionScoreStatistic = resultStatistic.SummaryStatisticSessionScore;

            // QCPR is the only section wrapped in a new view model; the others are exposed as the
            // model objects themselves.
            SummaryQCPRStatistic = new QCPRScoreViewModel(resultStatistic.SummaryQCPRStatistic);

            // Retry acts on SessionRecordingManager.Selected rather than on the manager passed to
            // the constructor.
            RetryVideoProccesingCommand = new Command(() => SessionRecordingManager.Selected.ProcessHighlightVideo());
            DiscardSessionCommand = new AsyncCommand(OnDiscardSession);

            sessionData.PropertyChanged += Current_PropertyChanged;
            // Calling the handler once by hand sets the flag from the state at construction; for
            // example, if the video is already Ready, IsHightlightVideoEnabled becomes true
            // without waiting for an event.
            Current_PropertyChanged(sessionData, new PropertyChangedEventArgs(nameof(SessionRecordingManager.HightlightVideoState)));
        }

        private SummaryStatisticTotalScoreModel totalScoreStatistic;
        private SummaryStatisticAssessmentModel summaryStatisticAssessment;
        private SummaryStatisticCompressionModel compressionStatistic;
        private SummaryStatisticVentilationModel ventilationStatistic;
        private SummaryStatisticSessionScoreModel sessionScoreStatistic;
        private QCPRScoreViewModel summaryQCPRStatistic;

        public SummaryStatisticTotalScoreModel TotalScoreStatistic
        {
            get => totalScoreStatistic;
            set
            {
                if (Equals(totalScoreStatistic, value))
                    return;

                totalScoreStatistic = value;
                OnPropertyChanged();
            }
        }
        public SummaryStatisticAssessmentModel SummaryStatisticAssessment
        {
            get => summaryStatisticAssessment;
            set
            {
                if (Equals(summaryStatisticAssessment, value))
                    return;

                summaryStatisticAssessment = value;
                OnPropertyChanged();
            }
        }
        public SummaryStatisticCompressionModel CompressionStatistic
        {
            get => compressionStatistic;
            set
            {
                if (Equals(compressionStatistic, value))
                    return;

                compressionStatistic = value;
                OnPropertyChanged();
            }
        }
        public SummaryStatisticVentilationModel VentilationStatistic
        {
            get => ventilationStatistic;
            set
            {
                if (Equals(ventilationStatistic, value))
                    return;

                ventilationStatistic = value;
                OnPropertyChanged();
            }
        }
        public SummaryStatisticSessionScoreModel SessionScoreStatistic
        {
            get => sessionScoreStatistic;
            set
            {
                if (Equals(sessionScoreStatistic, value))
                    return;

                sessionScoreStatistic = value;
                OnPropertyChanged();
            }
        }
        public QCPRScoreViewModel SummaryQCPRStatistic
        {
            get => summaryQCPRStatistic;
            set
            {
                if (Equals(summaryQCPRStatistic, value))
                    return;

                summaryQCPRStatistic = value;
                OnPropertyChanged();
            }
        }

        [AsyncErrorHandler]
        private async Task OnDiscardSession()
        {
            // The click is tracked before the dialog opens, so every press is logged whatever the
            // user then chooses.
            AnalyticProvider.TrackEvent(nameof(DebriefViewModel), Zalrevel.Events.Models.Enums.InteractionType.Click, "Delete Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction);

            cancellationTokenSource = new CancellationTokenSource();
            var resultAlert = await alertDialogService.RemoveAlertAsync(
               title: SummaryResource.DeleteSessionTittle,
               message: SummaryResource.DeleteSessionMessage,
               cancellationToken: cancellationTokenSource.Token
            );

            // A false result from the dialog means the user kept the session: only the analytics
            // event is sent and navigation is left alone.
            if (!resultAlert)
            {
                AnalyticProvider.TrackEvent(nameof(DebriefViewModel), Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - KeepIt Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction);
            }
            else
            {
                AnalyticProvider.TrackEvent(nameof(DebriefViewModel), Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - Delete Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction);
                // The HasPendingSession preference is cleared before any navigation starts.
                Preferences.Set(ApplicationPreferences.HasPendingSession, false);
                var navigationManager = Application.Current.MainPage.Navigation;
                // Inserting the landing page in front of the current root and then popping to the
                // root leaves the landing page as the only page; for example, a stack of [Home,
                // Recording, Debrief] becomes [Landing, Home, Recording, Debrief] and then
                // [Landing].
                navigationManager.InsertPageBefore(new SessionLandingPage(), navigationManager.NavigationStack[0]);
                await navigationManager.PopToRootAsync();
            }
        }

        /// <summary>
        /// Only the HightlightVideoState property name is handled; changes to any other property of
        /// the manager are ignored.
        /// </summary>
        private void Current_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SessionRecordingManager.HightlightVideoState):
                    // The state is read from the stored manager at the time of the event, not
                    // taken from the event arguments.
                    switch (sessionsData.HightlightVideoState)
                    {
                        // Processing and Failed both disable the video, and only Ready enables it.
                        // Any other state leaves the flag as it was.
                        case HightlightVideoState.Proccessing:
                            IsHightlightVideoEnabled = false;
                            break;
                        case HightlightVideoState.Ready:
                            IsHightlightVideoEnabled = true;
                            break;
                        case HightlightVideoState.Failed:
                            IsHightlightVideoEnabled = false;
                            break;
                        default:
                            break;
                    }
                    break;
            }
        }
    }
}
