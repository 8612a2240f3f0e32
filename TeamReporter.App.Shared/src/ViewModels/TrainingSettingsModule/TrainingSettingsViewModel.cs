/*
 * Backs the training settings screen. It loads a session length per signed-in user from
 * preferences and exposes bounded increase and decrease commands and a label for that length. It
 * also starts either a train session or an HPCPR team assessment. Both start commands first check
 * the manikin, write the session type and time into the shared SessionRecordingManager, set the
 * manikin volume, then go through StartSession. StartSession logs the choice and navigates
 * straight on if the manikin is connected; otherwise it asks for permissions before opening the
 * connection page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using TeamReporter.App.Shared.AOP;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.PrebriefModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using TeamReporter.App.Shared.Localization.TrainingSettingsModule;
using TeamReporter.App.Shared.Views.Pages.SetupCameraModule;

namespace TeamReporter.App.Shared.ViewModels.TrainingSettingsModule
{
    public partial class TrainingSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Bounds in minutes. The increase command allows values above MaxTimeValue, which
        /// UpdateTimeLabel shows as "∞".
        /// </summary>
        private const int MaxTimeValue = 10;
        private const int MinTimeValue = 1;

        private readonly IAlertDialogService alertDialogService;
        
        public ICommand IncreaseTimeCommand { get; }
        public ICommand DecreaseTimeCommand { get; }
        public ICommand TrainCommand { get; }
        public ICommand StartHPCPRTeamAssessmentCommand { get; }

        private TimeSpan trainingSessionTime;
        public TimeSpan TrainingSessionTime
        {
            get => trainingSessionTime;
            private set
            {
                if (TimeSpan.Equals(trainingSessionTime, value))
                {
                    return;
                }

                trainingSessionTime = value;
                OnPropertyChanged();
            }
        }

        private string timeLabel;
        public string TimeLabel
        {
            get => timeLabel;
            private set
            {
                if (string.Equals(timeLabel, value, StringComparison.InvariantCulture))
                {
                    return;
                }

                timeLabel = value;
                OnPropertyChanged();
            }
        }

        private TimeSpan incrementTimeValue = TimeSpan.FromMinutes(1);

        public TrainingSettingsViewModel()
        {
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            // Increase stays enabled while the time is under MaxTimeValue + 1 (11 minutes), so
            // values above 10 up to that limit can be reached; decrease stays enabled only above 1
            // minute.
            IncreaseTimeCommand = new Command(IncreaseTime, () => TrainingSessionTime.TotalMinutes < MaxTimeValue + 1);
            DecreaseTimeCommand = new Command(DecreaseTime, () => TrainingSessionTime.TotalMinutes > MinTimeValue);
            TrainCommand = new AsyncDelegateCommand(Train);
            StartHPCPRTeamAssessmentCommand = new AsyncDelegateCommand(OnStartHPCRPTeamAssessment);

            if (UserManager.Current.IsAuthenticated)
            {
                // Stored per user name, in minutes as a double; with no stored value it falls back
                // to the default session time.
                var sessionTime = Preferences.Get(ApplicationPreferences.SessionTimeSecureStorageKey(UserManager.Current.UserName), SessionRecordingManager.DefaultSessionTime.TotalMinutes);
                InitializeSessionTime(TimeSpan.FromMinutes(sessionTime));
            }
            else
            {
                InitializeSessionTime(SessionRecordingManager.DefaultSessionTime);
            }
        }

        private void InitializeSessionTime(TimeSpan sessionTime)
        {
            TrainingSessionTime = sessionTime;
            // The label reads TrainingSessionTime, so that must be set first; ChangeCanExecute
            // makes bound buttons re-query the bounds for the new value.
            TimeLabel = UpdateTimeLabel();
            (IncreaseTimeCommand as Command)?.ChangeCanExecute();
            (DecreaseTimeCommand as Command)?.ChangeCanExecute();
        }

        private void SaveSessionTimeToApplicationPreferences()
        {
            // Writes under the same per-user key the constructor reads, storing minutes as a
            // double.
            Preferences.Set(ApplicationPreferences.SessionTimeSecureStorageKey(UserManager.Current.UserName), TrainingSessionTime.TotalMinutes);
        }
        
        private string UpdateTimeLabel()
        {
            // For example 5 minutes gives "5 " followed by the localized unit text, while 11
            // minutes gives "∞".
            return TrainingSessionTime.TotalMinutes <= MaxTimeValue ? $"{TrainingSessionTime.TotalMinutes} {TrainingSettingsResource.TimeLabel}" : "∞";
        }

        [AsyncErrorHandler]
        private async Task Train()
        {
            if (!await ManikinHelper.IsAbleToStartSession())
            {
                return;
            }
            SessionRecordingManager.Current.SessionType = SessionType.Train;
            // Set before StartSession, so the recorded time is the chosen value even if
            // StartSession later resets the displayed one.
            SessionRecordingManager.Current.SessionTime = TrainingSessionTime;
            await ManikinManager.Current.SetAudioVolume(ManikinAudioVolume.Full);
            await StartSession(SessionType.Train);
        }

        [AsyncErrorHandler]
        private async Task OnStartHPCRPTeamAssessment()
        {
            if (!await ManikinHelper.IsAbleToStartSession())
            {
                return;
            }
            SessionRecordingManager.Current.SessionType = SessionType.HPCPRAssessment;
            // The assessment ignores the user's selection and uses the fixed assessment duration;
            // its audio is turned off, unlike training.
            SessionRecordingManager.Current.SessionTime = SessionRecordingManager.DefaultHPCPRAssessmentSessionTime;
            await ManikinManager.Current.SetAudioVolume(ManikinAudioVolume.Off);
            await StartSession(SessionType.HPCPRAssessment);
        }

        [AsyncErrorHandler]
        private async Task StartSession(SessionType type)
        {
            // For signed-out users the selector goes back to the default; this runs after the
            // recording time is set, so it changes only the displayed value and the time logged
            // below.
            if (!UserManager.Current.IsAuthenticated)
            {
                InitializeSessionTime(SessionRecordingManager.DefaultSessionTime);
            }

            var sessionType = type == SessionType.Train ? "Train Button" : "Assessment Button";
            // Logs the displayed time in milliseconds, e.g. 5 minutes as "300000", for assessments
            // as well.
            AnalyticProvider.TrackEvent("SessionLandingPage", InteractionType.Click, sessionType, EventType.UserInteraction, TrainingSessionTime.TotalMilliseconds.ToString());
            // A connected manikin skips permissions and connection: training goes to camera setup,
            // assessment to the prebrief page.
            if(ManikinManager.Current.IsConnected)
            {
                if(type == SessionType.Train)
                {
                    await NavigationHelper.RedirectToPage(new SetupCameraPage());
                }
                else
                {
                    await NavigationHelper.RedirectToPage(new PrebriefHPCPRPage());
                }
                
                return;
            }

            // Android 12 and later need the Bluetooth permission before location is asked; a
            // refusal at either step ends without navigating.
            if(DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version >= new Version(12, 0))
            {
                var blePermissionStatus = await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(App.Container.Resolve<BlePermission>());
                if(blePermissionStatus != PermissionStatus.Granted)
                {
                    return;
                }
            }

            var locationPermissionStatus = await PermissionManager.Current.RequestPermissionAndCustomPopupBeforeAndAfter(new Xamarin.Essentials.Permissions.LocationWhenInUse());
            if(locationPermissionStatus != PermissionStatus.Granted)
            {
                return;
            }

            // Both session types open the connection page with SetupCameraPage as the page to
            // follow.
            await NavigationHelper.OpenModal(new ConnectionPage(ConnectionPage.AfterNavigationType.SetupCameraPage));
        }
    }
}
