/*
 * Defines the profile page as a partial class, with XAML compiled at build time and its base page
 * typed by ProfileViewModel.
 */
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BaseContentPage<ProfileViewModel>
    {
        public ProfilePage()
        {
            __InitComponentRuntime();
        }
    }
}
