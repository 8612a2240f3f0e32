/*
 * Code-behind for a three-field password change page, with fields for the old, new and repeated
 * password. It places each field's label and entry, a show-password icon container over each
 * entry, and a save button, using RelativeLayout constraints set up in code. It also holds three
 * boolean flags that start true and raise change notifications. Each of the three tap handlers
 * flips one flag and then calls BlinkCursorAfterLastTypedSymbol on the matching entry.
 */
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.ProfileModule;
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeProfilePasswordPage : BaseContentPage<ChangeProfilePasswordViewModel>
    {
        /// <summary>
        /// Starts true, as do the other two flags. Each has its own backing field, so toggling one
        /// field never touches the others.
        /// </summary>
        private bool _isOldPasswordType = true;
        public bool IsOldPasswordType
        {
            get => _isOldPasswordType;
            set
            {
                // The early return means OnPropertyChanged fires only on a real change, so setting
                // the same value again notifies no listeners.
                if (_isOldPasswordType == value)
                    return;

                _isOldPasswordType = value;
                OnPropertyChanged(nameof(IsOldPasswordType));
            }
        }

        private bool _isNewPasswordType = true;
        public bool IsNewPasswordType
        {
            get => _isNewPasswordType;
            set
            {
                if (_isNewPasswordType == value)
                    return;

                _isNewPasswordType = value;
                OnPropertyChanged(nameof(IsNewPasswordType));
            }
        }

        private bool _isRepeatPasswordType = true;
        public bool IsRepeatPasswordType
        {
            get => _isRepeatPasswordType;
            set
            {
                if (_isRepeatPasswordType == value)
                    return;

                _isRepeatPasswordType = value;
                OnPropertyChanged(nameof(IsRepeatPasswordType));
            }
        }

        public ChangeProfilePasswordPage()
        {
            // Must run before InitializeUI, because the named elements used there
            // (oldPasswordEntry, saveButton and so on) are created by InitializeComponent and
            // would still be null before it.
            InitializeComponent();

            Title = ProfileResource.Tittle;
            InitializeUI();
        }

        private void InitializeUI()
        {
            // Applied to all three entries so none of the password fields gets autofill keyboard
            // behaviour.
            oldPasswordEntry.PreventAutoFillKeyboard();
            newPasswordEntry.PreventAutoFillKeyboard();
            repeatPasswordEntry.PreventAutoFillKeyboard();

            // Shared left margin for every label and entry. With a parent width of 400, x = 40 and
            // each entry's width (0.8) is 320, so the entries span 40 to 360 and leave an equal
            // 10% margin on the right.
            var leftMarginPercent = 0.1;

            RelativeLayout.SetXConstraint(
                oldPasswordLabel,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            // Fixed offset of 35 from the top. Every row below is chained to this label through
            // view bounds, so changing it shifts the whole form.
            RelativeLayout.SetYConstraint(
                oldPasswordLabel,
                Constraint.Constant(35));

            RelativeLayout.SetXConstraint(
                oldPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            // Each entry sits 1 unit below its own label's bottom edge.
            RelativeLayout.SetYConstraint(
                oldPasswordEntry,
                Constraint.RelativeToView(oldPasswordLabel, (parent, view) => (view.Bounds.Bottom + 1)));
            RelativeLayout.SetWidthConstraint(
                oldPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * 0.8)));

            // Right-aligns the icon container inside the entry: x = entry right minus the
            // container width from StyleHelper. For example, an entry right edge of 360 and a
            // width of 40 give x = 320. Matching the entry's top and height makes the container
            // overlay the entry's right end.
            RelativeLayout.SetXConstraint(
                showOldPasswordIconContainer,
                Constraint.RelativeToView(oldPasswordEntry, (parent, view) => (view.Bounds.Right - StyleHelper.GetActualRelativeWidth(parent, showOldPasswordIconContainer))));
            RelativeLayout.SetYConstraint(
                showOldPasswordIconContainer,
                Constraint.RelativeToView(oldPasswordEntry, (parent, view) => (view.Bounds.Top)));
            RelativeLayout.SetHeightConstraint(
                showOldPasswordIconContainer,
                Constraint.RelativeToView(oldPasswordEntry, (parent, view) => (view.Height)));


            RelativeLayout.SetXConstraint(
                newPasswordLabel,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            // The gap above the new-password group is 70 units, while the repeat group below uses
            // 30. This keeps the new and repeated fields visually closer to each other than to the
            // old password.
            RelativeLayout.SetYConstraint(
                newPasswordLabel,
                Constraint.RelativeToView(oldPasswordEntry, (parent, view) => (view.Bounds.Bottom + 70)));

            RelativeLayout.SetXConstraint(
                newPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            RelativeLayout.SetYConstraint(
                newPasswordEntry,
                Constraint.RelativeToView(newPasswordLabel, (parent, view) => (view.Bounds.Bottom + 1)));
            RelativeLayout.SetWidthConstraint(
                newPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * 0.8)));

            // Same overlay rule as the old-password icon, tied to newPasswordEntry, so it follows
            // that entry if its width or position changes.
            RelativeLayout.SetXConstraint(
                showNewPasswordIconContainer,
                Constraint.RelativeToView(newPasswordEntry, (parent, view) => (view.Bounds.Right - StyleHelper.GetActualRelativeWidth(parent, showNewPasswordIconContainer))));
            RelativeLayout.SetYConstraint(
                showNewPasswordIconContainer,
                Constraint.RelativeToView(newPasswordEntry, (parent, view) => (view.Bounds.Top)));
            RelativeLayout.SetHeightConstraint(
                showNewPasswordIconContainer,
                Constraint.RelativeToView(newPasswordEntry, (parent, view) => (view.Height)));

            RelativeLayout.SetXConstraint(
                repeatPasswordLabel,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            // Chained to newPasswordEntry's bottom, so the repeat row moves whenever the rows
            // above it move.
            RelativeLayout.SetYConstraint(
                repeatPasswordLabel,
                Constraint.RelativeToView(newPasswordEntry, (parent, view) => (view.Bounds.Bottom + 30)));

            RelativeLayout.SetXConstraint(
                repeatPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * leftMarginPercent)));
            RelativeLayout.SetYConstraint(
                repeatPasswordEntry,
                Constraint.RelativeToView(repeatPasswordLabel, (parent, view) => (view.Bounds.Bottom + 1)));
            RelativeLayout.SetWidthConstraint(
                repeatPasswordEntry,
                Constraint.RelativeToParent((parent) => (parent.Width * 0.8)));

            // Same overlay rule again, tied to repeatPasswordEntry.
            RelativeLayout.SetXConstraint(
                showRepeatPasswordIconContainer,
                Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => (view.Bounds.Right - StyleHelper.GetActualRelativeWidth(parent, showRepeatPasswordIconContainer))));
            RelativeLayout.SetYConstraint(
                showRepeatPasswordIconContainer,
                Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => (view.Bounds.Top)));
            RelativeLayout.SetHeightConstraint(
                showRepeatPasswordIconContainer,
                Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => (view.Height)));

            // An x of 0.15 plus a width of 0.7 leaves 0.15 on each side, which centres the button
            // horizontally.
            RelativeLayout.SetXConstraint(
                saveButton,
                Constraint.RelativeToParent((parent) => (parent.Width * 0.15)));
            // Anchors the button to the parent's bottom rather than to the form above it: y =
            // bottom − 100 − button height. A parent bottom of 700 and a height of 50 give y =
            // 550, so the button's bottom edge sits 100 units above the parent's bottom.
            RelativeLayout.SetYConstraint(
                saveButton,
                Constraint.RelativeToParent((parent) => (parent.Bounds.Bottom - 100 - StyleHelper.GetActualRelativeHeight(parent, saveButton))));
            RelativeLayout.SetWidthConstraint(
                saveButton,
                Constraint.RelativeToParent((parent) => (parent.Width * 0.7)));
        }

        /// <summary>
        /// The flag is flipped first, then the cursor call runs on the same entry. The new and
        /// repeat handlers below follow the same pattern for their own flag and entry.
        /// </summary>
        private void OnChangeOldPasswordType(object sender, System.EventArgs e)
        {
            IsOldPasswordType = !IsOldPasswordType;
            oldPasswordEntry.BlinkCursorAfterLastTypedSymbol();
        }

        private void OnChangeNewPasswordType(object sender, System.EventArgs e)
        {
            IsNewPasswordType = !IsNewPasswordType;
            newPasswordEntry.BlinkCursorAfterLastTypedSymbol();
        }

        private void OnChangeRepeatPasswordType(object sender, System.EventArgs e)
        {
            IsRepeatPasswordType = !IsRepeatPasswordType;
            repeatPasswordEntry.BlinkCursorAfterLastTypedSymbol();
        }
    }
}
