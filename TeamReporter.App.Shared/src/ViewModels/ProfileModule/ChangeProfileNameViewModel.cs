/*
 * Lets the user edit their first and last name. The fields start from the signed-in user's info,
 * and SaveCommand sends both names to the profile service, stores the user info it returns,
 * confirms with an alert and navigates back. Any exception during saving is turned into a generic
 * error alert, and IsBusy is cleared at the end in every case.
 */
using System;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using Autofac;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Services;
using System.Windows.Input;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Localization.ProfileModule;
using Xamarin.Forms;
using TeamReporter.App.Shared.AOP.Attributes;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
    public class ChangeProfileNameViewModel : BaseViewModel
    {
        private readonly IProfileService profileService;
        private readonly IAlertDialogService alertDialogService;

        /// <summary>
        /// Both names are captured once, when the view model is created, so later changes to
        /// UserManager.Current.UserInfo do not refresh the form.
        /// </summary>
        private string firstName = UserManager.Current.UserInfo.FirstName;
        private string lastName = UserManager.Current.UserInfo.LastName;

        public string FirstName
        {
            get { return firstName; }

            set
            {
                // Ordinal comparison means a change in letter case alone still counts as an edit
                // and raises a change notification.
                if (string.Equals(firstName, value, StringComparison.Ordinal)) return;

                firstName = value;
                OnPropertyChanged();
            }
        }

        public string LastName
        {
            get { return lastName; }

            set
            {
                if (string.Equals(lastName, value, StringComparison.Ordinal)) return;

                lastName = value;
                OnPropertyChanged();
            }
        }

        public ICommand SaveCommand { get; }

        #region Constructors

        public ChangeProfileNameViewModel()
        {
            profileService = App.Container.Resolve<IProfileService>();
            alertDialogService = App.Container.Resolve<IAlertDialogService>();
            SaveCommand = new AsyncDelegateCommand(Save);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The outer try only makes sure IsBusy is cleared. The inner catch handles an exception
        /// from any step inside it, including the success alert and the navigation, and shows a
        /// generic error alert in its place.
        /// </summary>
        [AsyncErrorHandler]
        private async Task Save()
        {
            try
            {
                IsBusy = true;

                try
                {
                    var userInfo = await profileService.ChangeName(FirstName, LastName);
                    // Replaced only after ChangeName returns, so a failed request leaves the
                    // stored user info unchanged.
                    UserManager.Current.UserInfo = userInfo;
                    
                    AnalyticProvider.TrackEvent(
                        nameof(ChangeProfileNameViewModel),
                        InteractionType.Press,
                        "Save Button",
                        EventType.UserInteraction);
                    
                    await alertDialogService.AlertAsync(string.Empty,
                        "Your name was successfully changed",
                        "Ok");
                    
                    // Runs only after the success alert is dismissed, because AlertAsync is
                    // awaited first.
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                catch
                {
                    await alertDialogService.AlertAsync("Error",
                        "Something went wrong. Please try again later",
                        "Cancel");
                }
            }
            finally
            {
                IsBusy = false;
            }
        }
        #endregion
    }
}
