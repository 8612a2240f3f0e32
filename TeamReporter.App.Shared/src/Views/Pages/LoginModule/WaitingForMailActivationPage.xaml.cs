/*
 * Positions the mail-activation waiting page's named views inside a RelativeLayout once the XAML
 * is loaded. The constructor must run InitializeComponent before InitializeUI, because the views
 * being constrained are only created by the former. The views form two groups: a top text stack
 * hung from fixed fractions of the parent height, and a bottom label-and-button pair anchored on
 * the resend button.
 */
using TeamReporter.App.Shared.ViewModels.LoginModule;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Pages.LoginModule
{
    public partial class WaitingForMailActivationPage : BaseContentPage<WaitingForMailActivationViewModel>
    {
        public WaitingForMailActivationPage()
        {
            InitializeComponent();
            InitializeUI();
        }

        private void InitializeUI()
        {
            // Centers the logo horizontally by subtracting half its measured width from the
            // parent's center X.
            zalrevelLogo.SetValue(RelativeLayout.XConstraintProperty, Constraint.RelativeToParent(parent =>
                                     (parent.Bounds.Center.X - StyleHelper.GetActualRelativeWidth(parent, zalrevelLogo) / 2)));
            zalrevelLogo.SetValue(RelativeLayout.YConstraintProperty, Constraint.Constant(30));

            weHaveSentVerificationEmailLabel.SetValue(RelativeLayout.XConstraintProperty,
                Constraint.RelativeToParent(parent => parent.Width * 0.1));
            // The label's bottom edge ends 28 units above 30% of the parent height; for height 600
            // and label height 40, Y = 180 - 40 - 28 = 112.
            weHaveSentVerificationEmailLabel.SetValue(RelativeLayout.YConstraintProperty,
                Constraint.RelativeToParent(parent =>
                    parent.Height * 0.3 - StyleHelper.GetActualRelativeHeight(parent, weHaveSentVerificationEmailLabel) - 28));

            emailWithLetterLabel.SetValue(RelativeLayout.XConstraintProperty, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            // Chained to the previous label's bottom, so the text stack moves as one block when
            // the top label shifts.
            emailWithLetterLabel
                .SetValue(RelativeLayout.YConstraintProperty, Constraint.RelativeToView(weHaveSentVerificationEmailLabel,
                    (parent, view) => view.Bounds.Bottom + 1));

            pleaseClickOnTheLinkForActivationLabel.SetValue(RelativeLayout.XConstraintProperty, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            pleaseClickOnTheLinkForActivationLabel
                .SetValue(RelativeLayout.YConstraintProperty, Constraint.RelativeToView(emailWithLetterLabel,
                    (parent, view) => view.Bounds.Bottom + 30));

            ifYouHaveNotReceivedEmailLabel.SetValue(RelativeLayout.XConstraintProperty,
                Constraint.RelativeToParent(parent => parent.Width / 2 - StyleHelper.GetActualRelativeWidth(parent, ifYouHaveNotReceivedEmailLabel) / 2));
            // Hangs 10 units above the button's top edge, so this label follows the button rather
            // than the parent.
            ifYouHaveNotReceivedEmailLabel.SetValue(RelativeLayout.YConstraintProperty,
                Constraint.RelativeToView(resendActivationEmailButton,
                    (parent, view) => view.Bounds.Top - 10 - StyleHelper.GetActualRelativeHeight(parent, ifYouHaveNotReceivedEmailLabel)));

            // X at 15% plus a width of 70% leaves 15% on each side, which centers the button.
            resendActivationEmailButton.SetValue(RelativeLayout.XConstraintProperty,
                Constraint.RelativeToParent(parent => parent.Width * 0.15));
            // Puts the button's vertical center at 80% of the parent height; for height 600 and
            // button height 50, Y = 480 - 25 = 455.
            resendActivationEmailButton.SetValue(RelativeLayout.YConstraintProperty,
                Constraint.RelativeToParent(parent =>
                    parent.Height * 0.8 - StyleHelper.GetActualRelativeHeight(parent, resendActivationEmailButton) / 2));
            resendActivationEmailButton.SetValue(RelativeLayout.WidthConstraintProperty,
                Constraint.RelativeToParent(parent => parent.Width * 0.7));
        }
    }
}
