/*
 * Sets up the page for editing a first and last name, bound to ChangeProfileNameViewModel through
 * its generic base page. The constructor loads the XAML first, which creates the named controls,
 * then sets the title and positions those controls in a RelativeLayout. Labels and entries share a
 * 10% left margin and stack top to bottom, each placed below the bottom of the previous view. The
 * save button is centred horizontally and pinned near the bottom of the layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using TeamReporter.App.Shared.Helpers;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeProfileNamePage : BaseContentPage<ChangeProfileNameViewModel>
    {   
        public ChangeProfileNamePage()
        {
            InitializeComponent();            
            Title = Localization.ProfileModule.ProfileResource.Tittle;
            // Must follow InitializeComponent, because the constraints below refer to controls the
            // XAML creates.
            InitializeUI();
        }

        private void InitializeUI()
        {
            firstNameEntry.PreventAutoFillKeyboard();
            lastNameEntry.PreventAutoFillKeyboard();

            // Shared left margin as a fraction of parent width: for a width of 400, every label
            // and entry starts at x = 40.
            var leftMarginPercent = .1;

            // firstNameLabel constraints
            RelativeLayout.SetXConstraint(firstNameLabel, Constraint.RelativeToParent(parent => 
            {
                return parent.Width * leftMarginPercent;
            }));
            RelativeLayout.SetYConstraint(firstNameLabel, Constraint.Constant(35));

            // firstNameEntry constraints
            RelativeLayout.SetXConstraint(firstNameEntry, Constraint.RelativeToParent(parent => 
            {
                return parent.Width * leftMarginPercent;
            }));
            RelativeLayout.SetYConstraint(firstNameEntry, Constraint.RelativeToView(firstNameLabel, (parent, view) =>
            {
                return view.Bounds.Bottom + 1;
            }));
            // An 80% width plus the 10% margin leaves a matching 10% on the right: 40 + 320 + 40 =
            // 400.
            RelativeLayout.SetWidthConstraint(firstNameEntry, Constraint.RelativeToParent(parent => parent.Width * .8));

            // lastNameLabel constraints
            RelativeLayout.SetXConstraint(lastNameLabel, Constraint.RelativeToParent(parent => 
            {
                return parent.Width * leftMarginPercent;
            }));
            // The 30-unit gap separates the two label-and-entry pairs, while each label sits only
            // 1 unit above its own entry.
            RelativeLayout.SetYConstraint(lastNameLabel, Constraint.RelativeToView(firstNameEntry, (parent, view) =>
            {                
                return view.Bounds.Bottom + 30; 
            }));
            
            // lastNameEntry constraints
            RelativeLayout.SetXConstraint(lastNameEntry, Constraint.RelativeToParent(parent => 
            {
                return parent.Width * leftMarginPercent;
            }));
            RelativeLayout.SetYConstraint(lastNameEntry, Constraint.RelativeToView(lastNameLabel, (parent, view) =>
            {
                return view.Bounds.Bottom + 1; 
            }));
            RelativeLayout.SetWidthConstraint(lastNameEntry, Constraint.RelativeToParent(parent => parent.Width * .8));

            // saveButton constraints
            RelativeLayout.SetXConstraint(saveButton, Constraint.RelativeToParent(parent => 
            {
                // A 15% offset with a 70% width centres the button: 60 + 280 + 60 = 400.
                return parent.Width * .15; 
            }));
            RelativeLayout.SetYConstraint(saveButton, Constraint.RelativeToParent(parent => 
            {
                // Subtracts the button height from the GetActualRelativeHeight helper, so the
                // button's bottom edge sits 100 units above the parent's bottom bound.
                return parent.Bounds.Bottom - 100 - parent.GetActualRelativeHeight(saveButton); 
            }));
            RelativeLayout.SetWidthConstraint(saveButton, Constraint.RelativeToParent(parent => parent.Width * .7));
        }
    }
}
