/*
 * Backs the sign-up page: it holds first name, last name, email and password as bindable
 * properties plus two getter-only flags, and exposes one async command. That command marks the
 * view model busy, records a click event, pushes the page that waits for mail activation, and then
 * clears the busy flag. The entered field values are not read anywhere in this class.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Models.REST;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Constants;
using Xamarin.Forms;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.ViewModels.LoginModule
{
    public class SignUpViewModel : BaseViewModel
    {
        public SignUpViewModel()
        {
            CreateUserCommand = new AsyncDelegateCommand(CreateUser);
        }

        #region Property

        private string _FirstName;
        private string _LastName;
        private string _Email;
        private string _Password;
        /// <summary>
        /// Both flags are getter-only, so this one stays true and IsTermsAndConditionsChecked stays
        /// false for the life of the instance. Bindings can read them but not change them.
        /// </summary>
        public bool IsHearFromYouChecked { get; } = true;
        public bool IsTermsAndConditionsChecked { get; }

        public string FirstName
        {
            get => _FirstName;
            set => SetProperty(ref _FirstName, value);
        }

        public string LastName
        {
            get => _LastName;
            set => SetProperty(ref _LastName, value);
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

        #endregion Property

        #region Command

        public ICommand CreateUserCommand { get; }

        #endregion Command

        #region CommandMethod

        [AsyncErrorHandler]
        private async Task CreateUser()
        {
            IsBusy = true;

            AnalyticProvider.TrackEvent(
                 "SignUpPage",
                 Zalrevel.Events.Models.Enums.InteractionType.Click,
                 "CreateUser Button",
                 Zalrevel.Events.Models.Enums.EventType.UserInteraction);

            //navigate to waiting page
            await Application.Current.MainPage.Navigation.PushAsync(new WaitingForMailActivationPage());

            // This line is reached only after the push of WaitingForMailActivationPage completes
            // without throwing.
            IsBusy = false;
        }

        #endregion CommandMethod
    }
}
