/*
 * Handles the debrief page's save-and-exit action. It asks the user for a session name, hands the
 * selected recording to the uploader, and returns to the session landing page. The upload is
 * started without being awaited, so navigation goes ahead while it runs. An empty name re-opens
 * the prompt, and a cancelled prompt leaves the page as it is.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;

using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.ViewModels;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;

namespace TeamReporter.App.Shared.Views.Pages.SummaryModule
{
    public partial class DebriefPage : BaseContentPage, INotifyPropertyChanged
    {
        private async Task HandleSaveAndExitEvent()
        {
            // The name field is pre-filled with the current user's first and last name, separated
            // by a space.
            string save = await DisplayPromptAsync(
                SummaryResource.SessionNameDialogTitle,
                string.Empty,
                SummaryResource.SessionNameDialogSaveButton,
                SummaryResource.SessionNameDialogCancelButton,
                initialValue: $"{UserManager.Current.UserInfo.FirstName} {UserManager.Current.UserInfo.LastName}");

            if (!string.IsNullOrEmpty(save))
            {
                // Forget discards the returned task, so the upload runs in the background and
                // nothing here waits for it to finish.
                SessionUploadingManager.Current.Upload(
                    SessionRecordingManager.Selected,
                    save).Forget();

                AnalyticProvider.TrackEvent(nameof(DebriefPage), Zalrevel.Events.Models.Enums.InteractionType.Press, "Save Session", Zalrevel.Events.Models.Enums.EventType.UserInteraction);

                // If a landing page is already in the stack, its first tab is selected and the
                // stack is popped back to it. The page returned by the pop is then switched to tab
                // 0 again.
                if (Navigation.NavigationStack.Any(p => p is SessionLandingPage))
                {
                    (Navigation.NavigationStack.FirstOrDefault(pg => pg is SessionLandingPage) as SessionLandingPage)?.ChangeSelectedTab(0);

                    (await NavigationHelper.PopPagesUntil<SessionLandingPage>()).ChangeSelectedTab(0);
                }
                else
                {
                    // With no landing page in the stack, a new one is shown. The continuation then
                    // removes this page from the main page's stack on the UI thread, because
                    // ContinueWith may run on another thread.
                    await NavigationHelper.RedirectToPage(new SessionLandingPage()).ContinueWith(t =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (Application.Current.MainPage.Navigation.NavigationStack.Contains(this))
                            {
                                Application.Current.MainPage.Navigation.RemovePage(this);
                            }
                        });
                    });
                }
            }
            else if (save == string.Empty)
            {
                // Confirming with an empty name re-opens the prompt until a name is entered or the
                // dialog is cancelled.
                await HandleSaveAndExitEvent();
            }
        }
    }
}
