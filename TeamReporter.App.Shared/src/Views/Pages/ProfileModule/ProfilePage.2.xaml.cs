/*
 * Code-behind for the profile page, whose XAML is compiled at build time and whose generic base
 * page is typed on ProfileViewModel.
 */
using TeamReporter.App.Shared.ViewModels.ProfileModule;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable CS1591, CS0612
namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : BaseContentPage<ProfileViewModel>
    {
        public ProfilePage()
        {
            // Builds the XAML-declared controls; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
