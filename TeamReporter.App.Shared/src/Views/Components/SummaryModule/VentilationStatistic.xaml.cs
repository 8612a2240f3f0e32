/*
 * Code-behind for a XAML content view, compiled ahead of time, that adds no logic beyond loading
 * its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Localization.SummaryModule;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationStatistic : ContentView
    {
        public VentilationStatistic()
        {
            // Builds the controls declared in the XAML, so without this call the view shows
            // nothing.
            InitializeComponent();
        }
    }
}
