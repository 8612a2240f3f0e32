/*
 * Shows a prebrief assessment page from which the user either continues to camera setup or
 * abandons the assessment. The hardware back button and the bindable back command both ask for
 * confirmation through an alert service taken from the app container. On confirmation, they pop
 * pages back to the session landing page and select its second tab.
 */
using Autofac;
using System;
using System.Threading.Tasks;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.PrebriefModule;
using TeamReporter.App.Shared.Localization.SetupCameraModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SetupCameraModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Commands;
using System.Windows.Input;
using TeamReporter.App.Shared.AOP.Attributes;

namespace TeamReporter.App.Shared.Views.Pages.PrebriefModule
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PrebriefHPCPRPage : BaseContentPage
	{

		ICommand backButtonCommand;

		public ICommand BackButtonCommand
		{
			get
			{
				return backButtonCommand;
			}
			set
			{
				// Skips the change notification when the same command is assigned again.
				if (Object.Equals(backButtonCommand, value))
					return;

				backButtonCommand = value;
				OnPropertyChanged("BackButtonCommand");
			}
		}
		readonly IAlertDialogService alertDialogService;
		public PrebriefHPCPRPage()
		{
			alertDialogService = App.Container.Resolve<IAlertDialogService>();
			InitializeComponent();
			Title = PrebriefResource.AssessmentLabel;
			BackButtonCommand = new AsyncDelegateCommand(BackButtonPressed);

		}
		protected override bool OnBackButtonPressed()
		{


			// Returning true cancels the default back navigation at once; the confirmation runs
			// later on the main thread, and pages are popped only if the user chooses to exit.
			Device.BeginInvokeOnMainThread(async () =>
			  {
				  if (await ShowDiscardSessionAlert())
				  {
					  base.OnBackButtonPressed();
					  var landingPage = await NavigationHelper.PopPagesUntil<SessionLandingPage>();
					  // Skipped when no landing page is returned.
					  landingPage?.ChangeSelectedTab(1);
				  }
			  });

			return true;

		}
		[LogAsyncErrorHandler]
		async Task BackButtonPressed()
		{

			if (await ShowDiscardSessionAlert())
			{
				var landingPage = await NavigationHelper.PopPagesUntil<SessionLandingPage>();
				landingPage?.ChangeSelectedTab(1);
			}
		}
		Task<bool> ShowDiscardSessionAlert()
		{
			// Resolves to true when the user picks the exit option.
			return alertDialogService.ConfirmAsync(SetupCameraResource.DiscardHPCPRAssessmentTitle, SetupCameraResource.DiscardHPCPRAssessmentDescription,
												   SetupCameraResource.ExitLabel, SetupCameraResource.StayLabel);
		}
		async void ContinueButton_Clicked(object sender, EventArgs e)
		{
			// The user stays on this page when the manikin check fails.
			if (await ManikinHelper.IsAbleToStartSession())
			{
				await NavigationHelper.RedirectToPage(new SetupCameraPage());
			}
		}
	}
}
