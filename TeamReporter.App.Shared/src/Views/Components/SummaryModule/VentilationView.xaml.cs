/*
 * Code-behind for a ContentView whose layout is declared in XAML compiled at build time; the
 * constructor only loads that markup.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Services;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.View;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationView : ContentView
    {
        public VentilationView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
