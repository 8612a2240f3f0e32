/*
 * Code-behind for a Xamarin.Forms view whose layout comes from its XAML, compiled at build time.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionStatisticView : ContentView
    {
        public SessionStatisticView()
        {
            // Builds the XAML-declared child elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
