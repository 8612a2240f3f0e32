/*
 * Code-behind for a page closed through NavigationHelper.CloseModal that, on iOS, refreshes the
 * session landing page's feed when it disappears.
 */
using System;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Pages.ConnectionModule
{
    public partial class ManikinInfoPage : BaseContentPage<ViewModels.ConnectionModule.ManikinInfoViewModel>
    {
        public ManikinInfoPage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            if(Device.RuntimePlatform == Device.iOS)
            {
                // Yields null unless the main page is a NavigationPage currently showing a
                // SessionLandingPage, so any other stack skips the refresh.
                var sessionFeedPage = Application.Current?.MainPage is NavigationPage navPage &&
                                    navPage.CurrentPage is SessionFeedModule.SessionLandingPage sessionPage ? sessionPage : null;
                sessionFeedPage?.RefreshSessionFeed();
            }

            base.OnDisappearing();
        }

        private async void CloseButton_Tapped(object sender, EventArgs e)
        {
            // Nothing follows the await, so resuming off the UI thread is harmless.
            await NavigationHelper.CloseModal().ConfigureAwait(false);
        }
    }
}
