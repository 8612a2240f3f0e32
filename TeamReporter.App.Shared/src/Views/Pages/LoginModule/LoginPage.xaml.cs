/*
 * Login page whose content comes from its XAML, compiled at build time and loaded by
 * InitializeComponent.
 */
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.LoginModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
