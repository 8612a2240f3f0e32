/*
 * Code-behind for a Xamarin.Forms content view whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HandPositionStatistic : ContentView
    {
        public HandPositionStatistic()
        {
            // Builds the child elements declared in the XAML; without it the view shows nothing.
            InitializeComponent();
        }
    }
}
