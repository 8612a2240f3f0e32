using TeamReporter.App.Shared.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract class BaseContentPage<T> : BaseContentPage where T : BaseViewModel
    {
        /// <summary>
        /// Throws InvalidCastException if BindingContext was later set to something other than T.
        /// </summary>
        protected T ViewModel => (T)BindingContext;

        /// <summary>
        /// Resolves T only when the locator left BindingContext null, so an auto-located view model
        /// is never replaced.
        /// </summary>
        protected BaseContentPage()
        {
            // need to link view and viewmodel in order to call viewmodel's initialization here (by default it's only happening in each view's constructor)
            ViewModelLocator.GetAutoLocatedViewModel(this);

            if (BindingContext == null)
                BindingContext = ViewModelLocator.Resolve<T>();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the view model is bound before the
        /// orientation is locked.
        /// </summary>
        protected BaseContentPage(bool isLandscapeMode) : this()
        {
            IsLandscapeMode = isLandscapeMode;
            SetupDisplayMode(isLandscapeMode);
        }

        protected override void OnAppearing()
        {
            // Subscribes before the base call and unsubscribes on disappearing, so subscriptions
            // follow page visibility.
            ViewModel?.Subscribe();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            ViewModel?.Unsubscribe();
            base.OnDisappearing();
        }
    }
}
