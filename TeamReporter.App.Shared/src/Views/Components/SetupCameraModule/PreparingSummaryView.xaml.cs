/*
 * Loads a view from compiled XAML and gives it a black background at 60% opacity.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreparingSummaryView : BaseContentView
    {
        public PreparingSummaryView()
        {
            InitializeComponent();
            // Assigned after InitializeComponent so it replaces any background the XAML sets.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
        }
    }
}
