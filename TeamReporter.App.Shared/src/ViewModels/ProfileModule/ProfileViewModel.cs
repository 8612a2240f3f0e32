/*
 * Backs the profile screen by resolving profile, authentication and alert services from the app
 * container and exposing the user's name, email and app version for binding. It also wires
 * commands that push pages, open browser links or log out. Construction starts a profile fetch at
 * once and exposes its task so the view can await it. The fetched info is stored on the shared
 * UserManager and then copied into the bindable properties. Logout is guarded by IsBusy and
 * replaces the whole navigation stack with a login page.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Extensions;
using Xamarin.Forms;
using TeamReporter.App.Shared.Commands;
using System.Windows.Input;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.ProfileModule;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Localization.ProfileModule;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
    public class ProfileViewModel : BaseViewModel
    {
        private readonly IProfileService profileService;

        private readonly IAuthenticationService authenticationService;

        private readonly IAlertDialogService alertDialogService;

        private string profileName;
        public string ProfileName
        {
            get => profileName;
            private set
            {
                // An equal value returns early, so no change notification is raised when the text
                // has not changed.
                if (profileName.ValueEquals(value))
                    return;
                SetProperty(ref profileName, value);
            }
        }

        private string profileEmail;
        public string ProfileEmail
        {
            get => profileEmail;
            private set
            {
                if (profileEmail.ValueEquals(value))
                    return;
                SetProperty(ref profileEmail, value);
            }
        }

        public ICommand ChangeProfileNamePageCommand { get; }
        public ICommand ChangeProfilePasswordPageCommand { get; }
        public ICommand LogoutCommand { get; }
        public ICommand TermsAndConditionsCommand { get; }
        public ICommand HelpCommand { get; }
        public ICommand FeedbackCommand { get; }
        public ICommand SettingsCommand { get; }
        /// <summary>
        /// Holds the fetch started by the constructor, so a page can await it until the profile
        /// properties are filled or the error alert has been shown.
        /// </summary>
        public Task LoadProfileDataAsync { get; }

        /// <summary>
        /// Built once at construction from the localized label and the current version reported by
        /// version tracking.
        /// </summary>
        public string Version { get; } = $"{ProfileResource.VersionLabel} {VersionTracking.CurrentVersion}";

        public ProfileViewModel()
        {
            // Services come from the static container, so App.Container must be built before this
            // view model is created.
            profileService = App.Container.Resolve<IProfileService>();
            authenticationService = App.Container.Resolve<IAuthenticationService>();
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            ChangeProfileNamePageCommand = new AsyncDelegateCommand(GoToChangeProfileNamePage);
            ChangeProfilePasswordPageCommand = new AsyncDelegateCommand(GoToChangeProfilePasswordPage);
            LogoutCommand = new AsyncDelegateCommand(Logout);
            TermsAndConditionsCommand = new AsyncDelegateCommand(OpenTermsAndConditions);
            HelpCommand = new AsyncDelegateCommand(GoToHelpPage);
            FeedbackCommand = new AsyncDelegateCommand(GoToFeedbackPage);
            SettingsCommand = new Command(OnSettings);
            // The fetch starts here rather than when the page appears, and its task is kept
            // instead of awaited because a constructor cannot await.
            LoadProfileDataAsync = GetProfileInfo();
        }

        /// <summary>
        /// Updates ProfileName and ProfileEmail from UserManager.
        /// </summary>
        public void UpdateProfileInfo()
        {
            // With no stored user info the properties keep their previous values; for example,
            // FirstName "A" and LastName "B" give ProfileName "A B".
            if (UserManager.Current.UserInfo != null)
            {
                ProfileName = $"{UserManager.Current.UserInfo.FirstName} {UserManager.Current.UserInfo.LastName}";
                ProfileEmail = UserManager.Current.UserInfo.Email;
            }
        }

        private async Task GetProfileInfo()
        {
            try
            {
                var userInfo = await profileService.GetProfileInfo();
                // The result is stored on UserManager first because UpdateProfileInfo reads only
                // from there.
                UserManager.Current.UserInfo = userInfo;
                UpdateProfileInfo();
            }
            catch (System.Exception ex)
            {
                // Errors are shown only while the user is still authenticated, so a fetch that
                // fails after logout stays silent.
                if (UserManager.Current.IsAuthenticated)
                    await alertDialogService.AlertAsync("Error", $"Something went wrong while getting profile info!{System.Environment.NewLine}{ex.ToString()}", "Cancel");
            }
        }

        private async Task GoToChangeProfileNamePage() => await Application.Current.MainPage.Navigation.PushAsync(new ChangeProfileNamePage());

        private async Task GoToChangeProfilePasswordPage() => await Application.Current.MainPage.Navigation.PushAsync(new ChangeProfilePasswordPage());

        [AsyncErrorHandler]
        private async Task Logout()
        {
            // While a logout is already running, repeated taps do nothing.
            if (!IsBusy)
            {
                IsBusy = true;

                try
                {
                    // A logout failure skips the login navigation and shows the alert below.
                    await authenticationService.Logout();

                    // The login page is pushed before the older pages are removed, so the stack is
                    // never left empty.
                    await Application.Current.MainPage.Navigation.PushAsync(new LoginPage());

                    // A list snapshot is taken because removing pages changes the live stack. The
                    // loop stops before the last entry, the login page; for a stack of Main,
                    // Profile, Login the count is 3, so indices 0 and 1 are removed.
                    var TabRoot = Application.Current.MainPage.Navigation.NavigationStack.ToList();
                    for (int b = 0; b < TabRoot.Count - 1; b++)
                    {
                        Application.Current.MainPage.Navigation.RemovePage(TabRoot[b]);
                    }
                    AnalyticProvider.TrackEvent("FeedbackViewModel", Zalrevel.Events.Models.Enums.InteractionType.Click, "ProfileViewModel Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction, null);
                }
                catch 
                {
                    await alertDialogService.AlertAsync("Error", "Something went wrong while logout!", "Cancel");
                }
                finally
                {
                    // Reset in finally so that a failed logout does not leave the command locked.
                    IsBusy = false;
                }
            }
        }

        private async Task OpenTermsAndConditions() => await Browser.OpenAsync(Constants.UriConstants.TermsAndConditionsPageLink, BrowserLaunchMode.SystemPreferred);

        private async Task GoToHelpPage() => await Application.Current.MainPage.Navigation.PushAsync(new HelpPage());

        private async Task GoToFeedbackPage() => await Application.Current.MainPage.Navigation.PushAsync(new FeedbackPage());

        /// <summary>
        /// Bound through a plain Command rather than the async wrapper used by the other commands.
        /// </summary>
        private async void OnSettings() => await Application.Current.MainPage.Navigation.PushAsync(new AdjustTrainingSettingsPage());
    }
}
