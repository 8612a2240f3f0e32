/*
 * Defines a compiled-XAML view that loads its markup, then gives itself a partly transparent black
 * background.
 */
using TeamReporter.App.Shared.Localization.SetupCameraModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinishSessionView : BaseContentView
    {
        public FinishSessionView()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces any background from the XAML; alpha
            // 0.6 leaves content behind partly visible.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
        }
    }
}
