/*
 * A Xamarin.Forms content view whose code-behind only loads its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssessmentView : ContentView
    {
        public AssessmentView()
        {
            // Builds the elements declared in the XAML; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
