/*
 * Code-behind for a XAML-compiled content view; the constructor only loads its markup through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventInfoView : ContentView
    {
        public EventInfoView()
        {
            InitializeComponent();
        }
    }
}
