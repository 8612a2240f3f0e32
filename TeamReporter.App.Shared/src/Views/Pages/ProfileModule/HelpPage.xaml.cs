/*
 * Help page code-behind that, once its XAML loads, anchors scrollViewContainer in its parent
 * relative layout across the lower nine-tenths at full width.
 */
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : BaseContentPage<HelpViewModel>
    {
        public HelpPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which assigns scrollViewContainer from the XAML.
            InitializeUI();
        }

        private void InitializeUI()
        {
            RelativeLayout.SetXConstraint(scrollViewContainer, Constraint.RelativeToParent((parent) => { return parent.Bounds.Left; }));
            // Offsetting by 10% of height and sizing to 90% ends the container at the parent's
            // bottom edge, so an 800-unit-tall parent gives a span from 80 to 800.
            RelativeLayout.SetYConstraint(scrollViewContainer, Constraint.RelativeToParent((parent) => { return parent.Height * 0.1; }));
            RelativeLayout.SetWidthConstraint(scrollViewContainer, Constraint.RelativeToParent((parent) => { return parent.Width; }));
            RelativeLayout.SetHeightConstraint(scrollViewContainer, Constraint.RelativeToParent((parent) => { return parent.Height * 0.9; }));
        }
    }
}
