/*
 * Xamarin.Forms content view whose layout comes from XAML that is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;

namespace TeamReporter.App.Shared.Views.Components.PrebriefModule.PrebriefHPCPR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PerformanceGoalsView : ContentView
    {
        public PerformanceGoalsView()
        {
            // Builds the children declared in XAML; none exist before this call.
            InitializeComponent();
        }
    }
}
