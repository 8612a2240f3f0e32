/*
 * Gives the help screen one command that opens the contact page link from UriConstants in the
 * system's preferred browser, run through the shared async command wrapper.
 */
using TeamReporter.App.Shared.Commands;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using TeamReporter.App.Shared.Constants;

namespace TeamReporter.App.Shared.ViewModels.ProfileModule
{
    public class HelpViewModel : BaseViewModel
    {

        public ICommand GoToZalrevelOnlineServiceDeskCommand { get; }

        public HelpViewModel()
        {
            GoToZalrevelOnlineServiceDeskCommand = new AsyncDelegateCommand(GoToZalrevelOnlineServiceDesk);
        }

        private async Task GoToZalrevelOnlineServiceDesk() => await Browser.OpenAsync(UriConstants.ContactUsPageLink, BrowserLaunchMode.SystemPreferred);
    }
}
