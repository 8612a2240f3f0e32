/*
 * Code-behind for a compiled XAML view whose constructor only loads the layout declared in its
 * markup.
 */
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationView : BaseContentView
    {
        public VentilationView()
        {
            // Creates the XAML-declared elements; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
