/*
 * Code-behind for a Xamarin.Forms view whose XAML markup is compiled at build time.
 */
namespace TeamReporter.App.Shared.Views.Components.ProfileModule
{
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdultSettingsView
    {
        public AdultSettingsView()
        {
            // Creates the controls declared in the XAML; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
