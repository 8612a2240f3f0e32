/*
 * Backs the login page: it holds the entered organization id, email and password as bindable
 * properties and exposes four async commands for forgot-password, login, sign-up and skip. The
 * authentication and dialog services are resolved from the app container when the view model is
 * built. The organization id saved by an earlier login is read back from the application
 * properties at the same time. Login checks connectivity, authenticates, keeps the organization id
 * in the application properties and the credentials in SecureStorage, then pushes the session
 * landing page. The sign-up command and a declined skip both open the external sign-up link in a
 * browser.
 */
using System;
using Autofac;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Localization.LoginModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.AOP.Attributes;

namespace TeamReporter.App.Shared.ViewModels.LoginModule
{
    public class LoginPageViewModel : BaseViewModel
    {
        private readonly IAuthenticationService authenticationService;
        private readonly IAlertDialogService alertDialogService;
        public LoginPageViewModel()
        {
            // Four localized entries from LoginResource fill the list exposed for selection.
            OrganizationIdList = new ObservableCollection<string>
            {
                LoginResource.UnitedStatesItem,
                LoginResource.AsiaPacificItem,
                LoginResource.CanadaItem,
                LoginResource.EuropeItem
            };

            // Both services come from the static container rather than constructor parameters, so
            // App.Container must already be built before any instance of this view model is
            // created.
            authenticationService = App.Container.Resolve<IAuthenticationService>();
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            ForgotPasswordCommand = new AsyncDelegateCommand(ForgotPassword);
            LoginCommand = new AsyncDelegateCommand(Login);
            SignUpCommand = new AsyncDelegateCommand(SignUp);
            SkipCommand = new AsyncDelegateCommand(Skip);

            // This runs after the services and commands are set up, so a saved organization id is
            // shown again on the new page. With no saved value, OrganizationId stays null.
            RestoreSelectedFields();
        }


        #region Property

        private string _OrganizationId;
        private string _Email;
        private string _Password;
        private IList<string> _OrganizationIdList;
        private string _SelectedRegion;

        public string OrganizationId
        {
            get => _OrganizationId;
            set => SetProperty(ref _OrganizationId, value);
        }

        public string Email
        {
            get => _Email;
            set => SetProperty(ref _Email, value);
        }

        public string Password
        {
            get => _Password;
            set => SetProperty(ref _Password, value);
        }

        public IList<string> OrganizationIdList
        {
            get => _OrganizationIdList;
            set => SetProperty(ref _OrganizationIdList, value);
        }

        public string SelectedRegion
        {
            get => _SelectedRegion;
            set => SetProperty(ref _SelectedRegion, value);
        }

        #endregion Property

        #region Command

        public ICommand ForgotPasswordCommand { get; }

        public ICommand LoginCommand { get; }

        public ICommand SignUpCommand { get; }

        public ICommand SkipCommand { get; }

        #endregion Command

        #region CommandMethod

        [AsyncErrorHandler]
        private async Task ForgotPassword()
        {
            AnalyticProvider.TrackEvent(
              "LoginPage",
              Zalrevel.Events.Models.Enums.InteractionType.Click,
              "Forgot Password Button",
              Zalrevel.Events.Models.Enums.EventType.UserInteraction);

            // After the click is recorded, each press pushes a new ForgotPasswordPage onto the
            // navigation of the current main page.
            await Application.Current.MainPage.Navigation.PushAsync(new ForgotPasswordPage());
        }

        [AsyncErrorHandler]
        private async Task Login()
        {
            try
            {
                // IsBusy is set before the connectivity check. The finally block clears it on
                // every exit, including the early return when offline and any failure.
                IsBusy = true;

                //if there is no internet connection
                if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.Unknown)
                {
                    // This branch is taken for both None and Unknown access, so a login request is
                    // only sent when some network access is reported.
                    await alertDialogService.AlertAsync("Alert", "No internet connection, try again", "Cancel");
                    return;
                }

                // The click is recorded only after the connectivity check passes.
                AnalyticProvider.TrackEvent(
                   "LoginPage",
                   Zalrevel.Events.Models.Enums.InteractionType.Click,
                   "Login Button",
                   Zalrevel.Events.Models.Enums.EventType.UserInteraction);

                //rest request
                await authenticationService.Login(Email, Password, OrganizationId);

                //save properties
                Xamarin.Forms.Application.Current.Properties[ApplicationProperties.OrganizationIdKey] = OrganizationId;

                //save preferences
                await SecureStorage.SetAsync(ApplicationPreferences.EmailSecureStorageKey, Email);
                // These writes happen only if authenticationService.Login returned without
                // throwing. A failed login leaves the earlier stored organization id and
                // credentials as they were and does not change pages.
                await SecureStorage.SetAsync(ApplicationPreferences.PasswordSecureStorageKey, Password);
                await SecureStorage.SetAsync(ApplicationPreferences.OrganizationIdSecureStorageKey, OrganizationId);

                await Application.Current.MainPage.Navigation.PushAsync(new SessionLandingPage());
            }
            catch (Exception x)
            {
                // Any exception from the request, the property and storage writes, or the
                // navigation ends up here and shows the same localized login error. The exception
                // object itself is not used.
                await alertDialogService.AlertAsync(
                    LoginResource.LoginErrorTittle,
                    LoginResource.LoginErrorMessage,
                    LoginResource.TryAgain);
            }
            finally
            {
                IsBusy = false;
            }
        }

        [AsyncErrorHandler]
        private async Task SignUp()
        {
            AnalyticProvider.TrackEvent(
                 "LoginPage",
                 Zalrevel.Events.Models.Enums.InteractionType.Click,
                 "SignUp Button",
                 Zalrevel.Events.Models.Enums.EventType.UserInteraction);

            await NavigateToSignUpPage();
        }

        [AsyncErrorHandler]
        private async Task Skip()
        {
            // A true result takes the trial path to the session landing page without logging in. A
            // false result opens the same browser sign-up link as the SignUp command.
            var result = await alertDialogService.ConfirmAsync(LoginResource.SessionWillNotBeSaved, LoginResource.ContinueTryModeQuestion, LoginResource.TryFirst, LoginResource.SignUp);

            if (result)
            {
                // Only the trial branch records an event, and it passes an extra "Trial" value.
                // The sign-up fallback records none.
                AnalyticProvider.TrackEvent("LoginPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "Skip Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction, "Trial");

                await Application.Current.MainPage.Navigation.PushAsync(new SessionLandingPage());
            }
            else
                await NavigateToSignUpPage();
        }

        #endregion CommandMethod

        #region Helpers

        private async Task NavigateToSignUpPage()
        {
            // The sign-up link opens through Xamarin.Essentials Browser, so no page is pushed onto
            // the app's navigation stack.
            await Browser.OpenAsync(UriConstants.SignUpPageLink);
        }

        private void RestoreSelectedFields()
        {
            //get if already selected
            Application.Current.Properties.TryGetValue(ApplicationProperties.OrganizationIdKey, out var organizationIdObj);

            // TryGetValue leaves the out value null when the key is absent. OrganizationId is
            // therefore set, via ToString, only when a value was stored earlier under
            // OrganizationIdKey.
            if (organizationIdObj != null)
                OrganizationId = organizationIdObj.ToString();
        }

        #endregion Helpers
    }
}
