/*
 * Code-behind for a Xamarin.Forms view whose content comes entirely from its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompressionRateStatistic : ContentView {
        public CompressionRateStatistic() {
            // Builds the XAML-declared elements; skipping it leaves the view empty.
            InitializeComponent();
        }
    }
}
