/*
 * Loads the feedback page's compiled XAML, then constrains scrollViewContainer to the parent's
 * full width and the lower nine tenths of its height.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : BaseContentPage<ViewModels.ProfileModule.FeedbackViewModel>
    {
        public FeedbackPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which assigns the scrollViewContainer field.
            InitializeUI();
        }

        private void InitializeUI()
        {
            RelativeLayout.SetXConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Bounds.Left));
            // With an 800-unit-high parent, Y is 80 and height is 720, so the view ends at the
            // bottom edge.
            RelativeLayout.SetYConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Height * 0.1));
            RelativeLayout.SetWidthConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Height * 0.9));
        }
    }
}
