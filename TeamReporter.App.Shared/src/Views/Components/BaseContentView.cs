/*
 * Binds each view to a view model of type T, resolved from the locator only when auto-location
 * left BindingContext null, and subscribes or unsubscribes that model as the view appears or
 * disappears.
 */
using TeamReporter.App.Shared.ViewModels;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components
{
    public abstract class BaseContentView<T> : BaseContentView
        where T : BaseViewModel
    {
        protected T ViewModel => (T) BindingContext;

        protected BaseContentView()
        {
            ViewModelLocator.GetAutoLocatedViewModel(this);

            if (BindingContext == null)
                BindingContext = ViewModelLocator.Resolve<T>();
        }

        protected override void OnViewAppeared()
        {
            ViewModel.Subscribe();
        }

        protected override void OnViewDisappeared()
        {
            ViewModel.Unsubscribe();
        }
    }
}
