/*
 * Holds feedback text and sends it when SendCommand runs. Send records an analytics click and then
 * passes a fixed subject, the text and a one-entry recipient list to the profile service. Any
 * exception shows a generic error alert. IsBusy is set for the whole call and cleared in finally.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Commands;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.ViewModels;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
	public class FeedbackViewModel : BaseViewModel
	{
		private readonly IProfileService profileService;
		private readonly IAlertDialogService alertDialogService;
		public ICommand SendCommand { get; }

		public string FeedbackText
		{
			get => feedbackText;
			set
			{
				// Equal text skips the PropertyChanged notification.
				if (String.Equals(feedbackText, value, StringComparison.CurrentCulture))
					return;

				feedbackText = value;

				OnPropertyChanged(nameof(FeedbackText));
			}
		}

		private string feedbackText;

		public FeedbackViewModel()
		{
			profileService = App.Container.Resolve<IProfileService>();
			alertDialogService = App.Container.Resolve<IAlertDialogService>();

			SendCommand = new AsyncDelegateCommand(Send);
		}

		[AsyncErrorHandler]
		private async Task Send()
		{
			try
			{
				IsBusy = true;

				// Tracking happens before the send, so the click is recorded even when sending
				// then fails.
				AnalyticProvider.TrackEvent(nameof(FeedbackViewModel), Zalrevel.Events.Models.Enums.InteractionType.Click, "Send Button");

				// FeedbackText goes through as it is, so null or empty text is passed on
				// unchanged.
				await profileService.SendFeedback(
					"TeamReporter feedback",
					FeedbackText,
					new List<string>()
					{
						"team.feedback@mail.example"
					});
			}
			catch
			{
				await alertDialogService.AlertAsync("Error", "Something went wrong. Please try again later", "Cancel");
			}
			finally
			{
				// Cleared on both the success and the failure path.
				IsBusy = false;
			}
		}
	}
}
