/*
 * Code-behind for a XAML-defined content view whose markup is compiled at build time and loaded by
 * the constructor.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QCPRScoreView : ContentView
    {
        public QCPRScoreView()
        {
            // Builds the elements declared in the XAML, so it must run before any named element is
            // accessed.
            InitializeComponent();
        }
    }
}
