/*
 * Code-behind for a compiled XAML content view whose generic base class is typed to
 * SessionFeedViewModel.
 */
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionFeedView : BaseContentView<SessionFeedViewModel>
    {
        public SessionFeedView(){
            // Builds the elements declared in the paired XAML; without this call the view shows
            // nothing.
            InitializeComponent();
        } 
    }
}
