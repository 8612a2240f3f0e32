/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompressionView : ContentView
    {
        public CompressionView()
        {
            // Loads the content declared in XAML; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
