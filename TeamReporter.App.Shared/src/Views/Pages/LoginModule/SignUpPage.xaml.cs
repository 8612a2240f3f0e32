/*
 * Code-behind for a sign-up page. It positions the name, email and password inputs, their labels,
 * the toggle icons and the create button with RelativeLayout constraints. It also keeps two flags
 * for whether each password entry is in password mode. The constructor loads the XAML first and
 * then sets the constraints. The two tap handlers flip the flags, and the change notifications let
 * anything bound to them refresh.
 */
using System;

using Xamarin.Forms;

using TeamReporter.App.Shared.ViewModels.LoginModule;

using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Controls;

namespace TeamReporter.App.Shared.Views.Pages.LoginModule
{
    public partial class SignUpPage : BaseContentPage<SignUpViewModel>
    {
        /// <summary>
        /// Password-mode flag for the password entry. The setter returns early on an equal value,
        /// so assigning the current value raises no change notification.
        /// </summary>
        public bool IsPasswordType
        {
            get => _isPasswordType;
            set
            {
                if (_isPasswordType == value)
                {
                    return;
                }

                _isPasswordType = value;

                // Raised only after the field is updated, so a handler that reads IsPasswordType
                // sees the new value.
                OnPropertyChanged(nameof(IsPasswordType));
            }
        }

        /// <summary>
        /// Same pattern as IsPasswordType, but for the repeat-password entry, kept separately so
        /// each field toggles on its own.
        /// </summary>
        public bool IsRepeatPasswordType
        {
            get => _isRepeatPasswordType;
            set
            {
                if (_isRepeatPasswordType == value)
                {
                    return;
                }

                _isRepeatPasswordType = value;

                OnPropertyChanged(nameof(IsRepeatPasswordType));
            }
        }

        /// <summary>
        /// Both flags start true, so both password entries open in password mode until the user
        /// taps an icon.
        /// </summary>
        private bool _isPasswordType = true;
        private bool _isRepeatPasswordType = true;

        public SignUpPage()
        {
            // InitializeComponent must run before InitializeUI, because it assigns the named
            // elements (firstNameEntry, zalrevelLogo and so on) that the constraints refer to.
            InitializeComponent();
            InitializeUI();
        }

        private void InitializeUI()
        {
            // Applies the same PreventAutoFillKeyboard helper to each of the five text entries.
            firstNameEntry.PreventAutoFillKeyboard();
            lastNameEntry.PreventAutoFillKeyboard();
            emailEntry.PreventAutoFillKeyboard();
            passwordEntry.PreventAutoFillKeyboard();
            repeatPasswordEntry.PreventAutoFillKeyboard();

            // Centres the logo horizontally at the parent's centre minus half its width. For
            // example, a parent at X 0 with width 400 and a logo 120 wide gives x = 200 - 60 =
            // 140.
            RelativeLayout.SetXConstraint(zalrevelLogo, Constraint.RelativeToParent(parent => parent.Bounds.Center.X - StyleHelper.GetActualRelativeWidth(parent, zalrevelLogo) / 2));
            // Puts the logo's vertical centre at 10% of the height. For example, a height of 800
            // and a logo 60 tall give y = 80 - 30 = 50.
            RelativeLayout.SetYConstraint(zalrevelLogo, Constraint.RelativeToParent(parent => parent.Height * 0.1 - StyleHelper.GetActualRelativeHeight(parent, zalrevelLogo) / 2));

            // Spans the full width. The top is raised by half the first entry's height plus its
            // label's height, so the first entry's middle lands at 30% of the height. The height
            // adds back that same offset, so the bottom always reaches the parent's bottom. For
            // example, H 800, entry 40 and label 20 give y 200 and height 600.
            RelativeLayout.SetXConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Bounds.Left));
            RelativeLayout.SetYConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Height * 0.3 - StyleHelper.GetActualRelativeHeight(parent, firstNameEntry) / 2 - StyleHelper.GetActualRelativeHeight(parent, firstNameLabel)));
            RelativeLayout.SetWidthConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(scrollViewContainer, Constraint.RelativeToParent(parent => parent.Height * 0.7 + StyleHelper.GetActualRelativeHeight(parent, firstNameEntry) / 2 + StyleHelper.GetActualRelativeHeight(parent, firstNameLabel)));

            // Labels and entries all start at 10% of the width, and entries take 80% of it, which
            // leaves equal 10% margins on both sides.
            RelativeLayout.SetXConstraint(firstNameLabel, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(firstNameLabel, Constraint.RelativeToParent(parent => parent.Bounds.Top));

            RelativeLayout.SetXConstraint(firstNameEntry, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            // Each entry sits 1 unit below its label, and each following label is placed from the
            // entry above it. This makes the form a chain, so changing one gap shifts everything
            // below it.
            RelativeLayout.SetYConstraint(firstNameEntry, Constraint.RelativeToView(firstNameLabel, (parent, view) => view.Bounds.Bottom + 1));
            RelativeLayout.SetWidthConstraint(firstNameEntry, Constraint.RelativeToParent(parent => parent.Width * 0.8));

            RelativeLayout.SetXConstraint(lastNameLabel, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(lastNameLabel, Constraint.RelativeToView(firstNameEntry, (parent, view) => view.Bounds.Bottom + 20));

            RelativeLayout.SetXConstraint(lastNameEntry, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(lastNameEntry, Constraint.RelativeToView(lastNameLabel, (parent, view) => view.Bounds.Bottom + 1));
            RelativeLayout.SetWidthConstraint(lastNameEntry, Constraint.RelativeToParent(parent => parent.Width * 0.8));

            RelativeLayout.SetXConstraint(emailLabel, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(emailLabel, Constraint.RelativeToView(lastNameEntry, (parent, view) => view.Bounds.Bottom + 50));

            RelativeLayout.SetXConstraint(emailEntry, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(emailEntry, Constraint.RelativeToView(emailLabel, (parent, view) => view.Bounds.Bottom + 1));
            RelativeLayout.SetWidthConstraint(emailEntry, Constraint.RelativeToParent(parent => parent.Width * 0.8));

            // The email error container is inset 3 units more than the entry and sits 2 units
            // below it.
            RelativeLayout.SetXConstraint(emailExceptionMessageContainer, Constraint.RelativeToParent(parent => parent.Width * 0.1 + 3));
            RelativeLayout.SetYConstraint(emailExceptionMessageContainer, Constraint.RelativeToView(emailEntry, (parent, view) => view.Bounds.Bottom + 2));

            RelativeLayout.SetXConstraint(passwordLabel, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            // The password label is measured from the email entry rather than from the error
            // container. The 60-unit gap is larger than the 20 used between the name fields.
            RelativeLayout.SetYConstraint(passwordLabel, Constraint.RelativeToView(emailEntry, (parent, view) => view.Bounds.Bottom + 60));

            RelativeLayout.SetXConstraint(passwordEntry, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(passwordEntry, Constraint.RelativeToView(passwordLabel, (parent, view) => view.Bounds.Bottom + 1));
            RelativeLayout.SetWidthConstraint(passwordEntry, Constraint.RelativeToParent(parent => parent.Width * 0.8));

            // Right-aligns the icon container inside the password entry, with the same top and
            // height, so it overlays the entry's right end. For example, an entry right edge of
            // 360 and an icon 40 wide give x = 320.
            RelativeLayout.SetXConstraint(showPasswordIconContainer, Constraint.RelativeToView(passwordEntry, (parent, view) => view.Bounds.Right - StyleHelper.GetActualRelativeWidth(parent, showPasswordIconContainer)));
            RelativeLayout.SetYConstraint(showPasswordIconContainer, Constraint.RelativeToView(passwordEntry, (parent, view) => view.Bounds.Top));
            RelativeLayout.SetHeightConstraint(showPasswordIconContainer, Constraint.RelativeToView(passwordEntry, (parent, view) => view.Height));

            RelativeLayout.SetXConstraint(repeatPasswordLabel, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(repeatPasswordLabel, Constraint.RelativeToView(passwordEntry, (parent, view) => view.Bounds.Bottom + 20));

            RelativeLayout.SetXConstraint(repeatPasswordEntry, Constraint.RelativeToParent(parent => parent.Width * 0.1));
            RelativeLayout.SetYConstraint(repeatPasswordEntry, Constraint.RelativeToView(repeatPasswordLabel, (parent, view) => view.Bounds.Bottom + 1));
            RelativeLayout.SetWidthConstraint(repeatPasswordEntry, Constraint.RelativeToParent(parent => parent.Width * 0.8));

            RelativeLayout.SetXConstraint(showRepeatPasswordIconContainer, Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => view.Bounds.Right - StyleHelper.GetActualRelativeWidth(parent, showRepeatPasswordIconContainer)));
            RelativeLayout.SetYConstraint(showRepeatPasswordIconContainer, Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => view.Bounds.Top));
            RelativeLayout.SetHeightConstraint(showRepeatPasswordIconContainer, Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => view.Height));

            // Centred horizontally the same way as the logo, 50 units below the repeat-password
            // entry.
            RelativeLayout.SetXConstraint(termsAndConditionsContainer, Constraint.RelativeToParent(parent => parent.Bounds.Center.X - StyleHelper.GetActualRelativeWidth(parent, termsAndConditionsContainer) / 2));
            RelativeLayout.SetYConstraint(termsAndConditionsContainer, Constraint.RelativeToView(repeatPasswordEntry, (parent, view) => view.Bounds.Bottom + 50));

            RelativeLayout.SetXConstraint(hearFromYouContainer, Constraint.RelativeToParent(parent => parent.Bounds.Center.X - StyleHelper.GetActualRelativeWidth(parent, hearFromYouContainer) / 2));
            RelativeLayout.SetYConstraint(hearFromYouContainer, Constraint.RelativeToView(termsAndConditionsContainer, (parent, view) => view.Bounds.Bottom + 5));

            // The button starts at 15% of the width and is 70% wide, which centres it.
            RelativeLayout.SetXConstraint(createUserButton, Constraint.RelativeToParent(parent => parent.Width * 0.15));
            RelativeLayout.SetYConstraint(createUserButton, Constraint.RelativeToView(hearFromYouContainer, (parent, view) => view.Bounds.Bottom + 25));
            RelativeLayout.SetWidthConstraint(createUserButton, Constraint.RelativeToParent(parent => parent.Width * 0.7));
        }

        /// <summary>
        /// Flips the password-mode flag, then calls the entry's BlinkCursorAfterLastTypedSymbol
        /// helper on the same entry.
        /// </summary>
        private void OnChangePasswordType(object sender, EventArgs e)
        {
            IsPasswordType = !IsPasswordType;
            passwordEntry.BlinkCursorAfterLastTypedSymbol();
        }

        /// <summary>
        /// Mirror of OnChangePasswordType for the repeat-password entry and its own flag.
        /// </summary>
        private void OnChangeRepeatPasswordType(object sender, EventArgs e)
        {
            IsRepeatPasswordType = !IsRepeatPasswordType;
            repeatPasswordEntry.BlinkCursorAfterLastTypedSymbol();
        }
    }
}
