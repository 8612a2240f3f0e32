using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.Tests.Platform
{
    // The XamlC-compiled page of the navigation test: a bound label and a button bound to a command.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationTestPage : ContentPage
    {
        public NavigationTestPage()
        {
            InitializeComponent();
        }
    }
}
