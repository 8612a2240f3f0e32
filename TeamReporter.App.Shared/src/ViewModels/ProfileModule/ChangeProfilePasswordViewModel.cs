/*
 * Lets the user change their account password. OldPassword, NewPassword and RepeatPassword are
 * bound fields, and SaveCommand runs Save. Save first checks that the new and repeated passwords
 * match. It then calls the profile service and replaces the cached user info with the result. It
 * also writes the new password to secure storage, tracks an analytics event, confirms with an
 * alert and pops the page. Any exception from these steps ends in one generic error alert, and
 * IsBusy is cleared on every path.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
	public class ChangeProfilePasswordViewModel : BaseViewModel
	{
		private readonly IProfileService profileService;
		private readonly IAlertDialogService alertDialogService;

		public string OldPassword
		{
			get => oldPassword;
			set
			{
				// The culture comparison only decides whether to skip a redundant notification, so
				// assigning equal text raises no PropertyChanged.
				if (String.Equals(oldPassword, value, StringComparison.CurrentCulture))
					return;

				oldPassword = value;

				OnPropertyChanged(nameof(OldPassword));
			}
		}

		private string oldPassword;


		public string NewPassword
		{
			get => newPassword;
			set
			{
				if (String.Equals(newPassword, value, StringComparison.CurrentCulture))
					return;

				newPassword = value;

				OnPropertyChanged(nameof(NewPassword));
			}
		}

		private string newPassword;

		public string RepeatPassword
		{
			get => repeatPassword;
			set
			{
				if (String.Equals(repeatPassword, value, StringComparison.CurrentCulture))
					return;

				repeatPassword = value;

				OnPropertyChanged(nameof(RepeatPassword));
			}
		}

		private string repeatPassword;

		public ICommand SaveCommand { get; }

		public ChangeProfilePasswordViewModel()
		{
			// Services are resolved from App.Container when the object is built, so the container
			// must be set up before this view model is created.
			profileService = App.Container.Resolve<IProfileService>();
			alertDialogService = App.Container.Resolve<IAlertDialogService>();

			SaveCommand = new AsyncDelegateCommand(Save);
		}

		[AsyncErrorHandler]
		private async Task Save()
		{
			try
			{
				IsBusy = true;

				// The ordinal comparison treats two nulls as equal, so leaving both new-password
				// fields empty passes this check and reaches the service.
				if (!String.Equals(NewPassword, RepeatPassword, StringComparison.Ordinal))
				{
					await alertDialogService.AlertAsync("Error", "The new passwords do not match", "Ok");
					return;
				}

				var result = await profileService.ChangePassword(OldPassword, NewPassword);
                // Cached user info is replaced only after the service call returns; if it throws,
                // the catch shows the error and nothing is stored or navigated.
                UserManager.Current.UserInfo = result;
                // Secure storage is updated after the server change succeeds, so the stored
                // password follows the account.
                await SecureStorage.SetAsync(ApplicationPreferences.PasswordSecureStorageKey, NewPassword);

				AnalyticProvider.TrackEvent(nameof(ChangeProfilePasswordViewModel), Zalrevel.Events.Models.Enums.InteractionType.Click, "Save Button");

				await alertDialogService.AlertAsync(string.Empty, "Your password was successfully changed", "Ok");

				// The page is left only on success; on a mismatch or an error the user stays here
				// to retry.
				await Application.Current.MainPage.Navigation.PopAsync();
			}
			catch
			{
				await alertDialogService.AlertAsync("Error", "Something went wrong. Please try again later", "Cancel");
			}
			finally
			{
				// Runs on every exit, including the early return for mismatched passwords, so the
				// busy state never sticks.
				IsBusy = false;
			}
		}
	}
}
