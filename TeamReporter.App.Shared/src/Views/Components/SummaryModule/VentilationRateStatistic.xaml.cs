/*
 * A Xamarin.Forms content view whose layout is declared in its XAML file, compiled at build time;
 * this code-behind only loads that layout.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationRateStatistic : ContentView
    {
        public VentilationRateStatistic()
        {
            // Builds the child elements declared in the XAML; without this call the view would
            // render empty.
            InitializeComponent();
        }
    }
}
