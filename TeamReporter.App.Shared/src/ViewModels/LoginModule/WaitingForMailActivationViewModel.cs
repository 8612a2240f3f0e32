/*
 * Backs the page shown while a user waits for a password-reset or activation e-mail. It shows the
 * address from UserManager.Current.ForgotPasswordInfo, offers a command to send the reset mail
 * again, and on back navigation returns to a fresh LoginPage. The services come from App.Container
 * when the view model is built. ForgotPasswordInfo is shared state: the resend command reads it at
 * the time of each click, and going back clears it.
 */
using System;
using Autofac;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels.LoginModule
{
    public class WaitingForMailActivationViewModel : BaseViewModel
    {
        /// <summary>
        /// Read when the view model is constructed; sign-up sets no ForgotPasswordInfo, so the
        /// e-mail then stays empty.
        /// </summary>
        private string _email = UserManager.Current.ForgotPasswordInfo?.ResetPasswordForEmail;

        private readonly IAuthenticationService authenticationService;
        private readonly IAlertDialogService alertDialogService;

        #region Constructors
        public WaitingForMailActivationViewModel()
        {
            // These interfaces must be registered in App.Container before this page's view model
            // is constructed.
            authenticationService = App.Container.Resolve<IAuthenticationService>();
            alertDialogService = App.Container.Resolve<IAlertDialogService>();

            ResendActivationEmailCommand = new AsyncDelegateCommand(ResendActivationEmail);
        }
        #endregion

        #region Properties

        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value, StringComparison.Ordinal)) return;
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }
        #endregion


        #region Commands
        public ICommand ResendActivationEmailCommand { get; }
        #endregion

        #region Life cycle
        [AsyncErrorHandler]
        protected override async Task OnGoBackAsync()
        {
            // LoginPage is pushed first so it is on top before the pages below it are removed.
            await Application.Current.MainPage.Navigation.PushAsync(new LoginPage());

            // Removing previous pages
            var previousNavigationStack = Application.Current.MainPage.Navigation.NavigationStack.ToList();
            // Stopping at Count - 1 keeps the last entry, the LoginPage just pushed; for example
            // [A, B, Waiting, Login] removes A, B and Waiting.
            for (var i = 0; i < previousNavigationStack.Count - 1; i++)
            {
                Application.Current.MainPage.Navigation.RemovePage(previousNavigationStack[i]);
            }

            // Reset forgot password flow
            UserManager.Current.ForgotPasswordInfo = null;
        }
        #endregion

        #region Events
        [AsyncErrorHandler]
        private async Task ResendActivationEmail()
        {
            try
            {
                // The click is tracked before the request, so it is counted even when the resend
                // fails.
                AnalyticProvider.TrackEvent("WaitingForMailActivationPage", InteractionType.Click, "Resend Activation Button", EventType.UserInteraction);
                // Each argument is read with a null-conditional, so if ForgotPasswordInfo has been
                // cleared, all three values passed are null.
                await authenticationService.SendPasswordReset(
                    UserManager.Current.ForgotPasswordInfo?.ConfirmOrganizationId,
                    UserManager.Current.ForgotPasswordInfo?.ConfirmRegion,
                    UserManager.Current.ForgotPasswordInfo?.ResetPasswordForEmail);
            }
            catch
            {
                // Any exception from tracking or sending gives the same generic alert; the
                // exception itself is not shown to the user.
                await alertDialogService.AlertAsync("Error", "Something went wrong, try again", "Cancel");
            }
        }
        #endregion
    }
}
