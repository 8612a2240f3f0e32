/*
 * Code-behind for a XAML-defined content view that adds no logic beyond loading its compiled
 * markup.
 */
using TeamReporter.App.Shared.Localization.PrebriefModule;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.PrebriefModule.PrebriefHPCPR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GradingView : ContentView
    {
        public GradingView()
        {
            // Builds the child elements declared in XAML, so it must run before any named element
            // is touched.
            InitializeComponent();
        }
    }
}
