/*
 * Code-behind for a Xamarin.Forms content view whose layout comes entirely from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.PrebriefModule.PrebriefHPCPR {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrerequisiteTrainingView : ContentView {
        public PrerequisiteTrainingView() {
            // Builds the view from its XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
