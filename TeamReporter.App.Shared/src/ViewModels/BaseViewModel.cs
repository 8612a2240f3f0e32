/*
 * Base view model giving each derived view model a back command that pops the main page's
 * navigation stack, and empty virtual hooks that derived classes override.
 */
using System.Threading.Tasks;
using TeamReporter.App.Shared.Helpers;
using MvvmHelpers;
using MvvmHelpers.Commands;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.ViewModels
{
    public abstract class BaseViewModel : MvvmHelpers.BaseViewModel
    {
        public AsyncCommand GoBackCommand { get; }

        protected BaseViewModel()
        {
            // Called before any derived constructor body runs, so overrides see that class's
            // constructor-set fields unset.
            Initilize();

            GoBackCommand = new AsyncCommand(
                OnGoBackAsync
            );
        }

        public virtual void Subscribe()
        {
        }

        public virtual void Unsubscribe()
        {
        }

        protected virtual void Initilize()
        {
        }

        protected virtual Task OnGoBackAsync()
        {
            return Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
