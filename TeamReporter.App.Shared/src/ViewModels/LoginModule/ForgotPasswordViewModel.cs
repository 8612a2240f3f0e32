/*
 * Drives a password-reset form where bindable properties hold the organization id, region and
 * email the user enters, and a command passes those three values to the authentication service. If
 * the call succeeds, the same values are stored on the current user manager and a page that waits
 * for the mail is pushed. If it fails, an alert is shown. A busy flag is raised for the whole
 * attempt and cleared in every outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Localization.LoginModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels.LoginModule;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace TeamReporter.App.Shared.ViewModels.LoginModule
{
    public class ForgotPasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Both services are resolved from the app container when the view model is constructed, so
        /// the container must already be built before this class is created.
        /// </summary>
        private readonly IAuthenticationService authenticationService = App.Container.Resolve<IAuthenticationService>();
        private readonly IAlertDialogService alertDialogService = App.Container.Resolve<IAlertDialogService>();
        private string organizationId;
        public string OrganizationId
        {
            get => organizationId;
            set
            {
                // The setters return early on unchanged values, so bindings get no redundant
                // change notifications; string.Equals treats two nulls as equal.
                if (string.Equals(organizationId, value))
                    return;

                organizationId = value;
                OnPropertyChanged(nameof(OrganizationId));
            }
        }
        private IList<string> organizationIdList;
        public IList<string> OrganizationIdList
        {
            get => organizationIdList;
            set
            {
                if (object.Equals(organizationIdList, value))
                    return;

                organizationIdList = value;
                OnPropertyChanged(nameof(OrganizationIdList));
            }
        }
        private string selectedRegion;
        public string SelectedRegion
        {
            get => selectedRegion;
            set
            {
                if (string.Equals(selectedRegion, value))
                    return;

                selectedRegion = value;
                OnPropertyChanged(nameof(SelectedRegion));
            }
        }
        private string email;
        public string Email
        {
            get => email;
            set
            {
                if (string.Equals(email, value))
                    return;

                email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public ForgotPasswordViewModel()
        {
            // The four entries come from localized resource strings.
            OrganizationIdList = new ObservableCollection<string> { LoginResource.UnitedStatesItem, LoginResource.AsiaPacificItem, LoginResource.CanadaItem, LoginResource.EuropeItem };
            SendPasswordResetCommand = new AsyncDelegateCommand(SendPasswordReset);
        }

        public ICommand SendPasswordResetCommand { get; }
        private async Task SendPasswordReset()
        {
            try
            {
                IsBusy = true;
                AnalyticProvider.TrackEvent("ForgotPasswordPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "SendPasswordReset Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction);
                // If this call throws, nothing is stored and no navigation happens.
                await authenticationService.SendPasswordReset(OrganizationId, SelectedRegion, Email);
                // This is assigned only after the service call returns, so it always matches a
                // request that was actually sent.
                UserManager.Current.ForgotPasswordInfo = new Models.Common.ForgotPasswordModel
                {
                    ConfirmOrganizationId = OrganizationId,
                    ConfirmRegion = SelectedRegion,
                    ResetPasswordForEmail = Email,
                };
                await Application.Current.MainPage.Navigation.PushAsync(new WaitingForMailActivationPage());
            }
            catch
            {
                // This message is shown for every exception, including a navigation failure that
                // happens after a successful send.
                await alertDialogService.AlertAsync("Error", "There is no such user found. Check entered email and try again", "Cancel");
            }
            finally
            {
                // Clearing the flag in finally resets it after either success or the alert.
                IsBusy = false;
            }
        }
    }
}
