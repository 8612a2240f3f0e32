/*
 * Code-behind for a Xamarin.Forms content view whose layout comes entirely from its XAML, compiled
 * at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable once CheckNamespace
namespace TeamReporter.App.Shared.Views.Components.PrebriefModule.PrebriefHPCPR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpectationsView : ContentView
    {
        public ExpectationsView()
        {
            // Builds the XAML-declared layout; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
