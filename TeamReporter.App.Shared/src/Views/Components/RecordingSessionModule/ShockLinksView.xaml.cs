/*
 * Code-behind for a Xamarin.Forms view whose layout is declared in XAML and compiled at build
 * time.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShockLinksView : ContentView
    {
        public ShockLinksView()
        {
            // Builds the controls declared in the XAML; without this call the view stays empty.
            InitializeComponent();
        }
    }
}
