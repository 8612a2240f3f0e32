/*
 * Code-behind for a compiled-XAML Xamarin.Forms page; the constructor only builds the XAML layout.
 */
using TeamReporter.App.Shared.ViewModels.LoginModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.LoginModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForgotPasswordPage
    {
        public ForgotPasswordPage()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();

        }
    }
}
