/*
 * Drives a debrief bottom bar with session notes that start as the signed-in user's name. Users
 * can edit the notes, upload the selected recording, or exit. Editing copies the label text into
 * an editor and turns on IsEditMode. Submit copies the editor text back, Reset restores the editor
 * from the label, and both end in CloseEditor. On iOS, leaving the editor also ends in
 * CloseEditor. Exit runs a chain of up to two dialogs that leads either to login or to discarding
 * the pending session.
 */
using System;

using Autofac;

using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;

using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Extensions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Controls;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

using static TeamReporter.App.Shared.Services.AnalyticProvider;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebriefBottomBar : ContentView
    {
        readonly IKeyboardService keyboardService;

        bool isEditMode;

        #region Event handler

        void ExitButton_Tapped(object sender, EventArgs e) => HandleDebfriefExitAction();

        void FileUpload_Tapped(object sender, EventArgs e)
        {
            // Uploads the label text, not the editor text, so unsubmitted edits are not sent. The
            // upload is not awaited, so navigation starts at once.
            SessionUploadingManager.Current.Upload(SessionRecordingManager.Selected, SessionNotes.Text, false).Forget();

            NavigationHelper.RedirectToPage(new SessionLandingPage()).Forget();
        }
        void EditNotes_Tapped(object sender, EventArgs e)
        {
            IsEditMode = true;

            SessionNotesEditor.Text = SessionNotes.Text;

            // Focus is deferred 500 ms, and returning false makes the timer fire only once.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                SessionNotesEditor.Focus();
                SessionNotesEditor.BlinkCursorAfterLastTypedSymbol();

                return false;
            });
        }

        void SubmitNotes_Tapped(object sender, EventArgs e)
        {
            // The check is on the label, not the editor, so the editor text is copied even when it
            // is empty, as long as the label is not.
            if (string.IsNullOrEmpty(SessionNotes.Text) || SubmitSessionName.IsEnabled == false)
                return;

            Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
            {
                // The text and visibility changes run on the main thread. The iOS keyboard hide
                // stays in the timer callback, so it may run before this block does.
                Device.BeginInvokeOnMainThread(() =>
                {
                    SessionNotes.Text = SessionNotesEditor.Text;
                    SessionNotesDescription.IsVisible = false;

                    CloseEditor();
                });

                if (Device.RuntimePlatform == Device.iOS)
                    keyboardService.HideKeyboard();

                return false;
            });
        }

        void ResetNotes_Tapped(object sender, EventArgs e)
        {
            // Discards edits by overwriting the editor with the last submitted label text.
            Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
            {
                SessionNotesEditor.Text = SessionNotes.Text;
                CloseEditor();

                return false;
            });
        }

        void SessionNotesEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Submit appears only when there was earlier text and it changed. For example, an old
            // value of "" and a new value of "A" leave it hidden, while "A" changing to "AB" shows
            // it.
            if (!string.IsNullOrEmpty(e.OldTextValue) && e.NewTextValue != e.OldTextValue)
                SubmitSessionName.IsVisible = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raises PropertyChanged only on a real change, so setting the same value twice notifies
        /// once.
        /// </summary>
        public bool IsEditMode
        {
            get => isEditMode;
            set
            {
                if (isEditMode == value)
                    return;

                isEditMode = value;
                OnPropertyChanged(nameof(IsEditMode));
            }
        }

        #endregion

        public DebriefBottomBar()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that InitializeUI can use the named elements.
            keyboardService = App.Container.Resolve<IKeyboardService>();

            InitializeUI();
        }

        /// <summary>
        /// Static, so any caller can start the exit flow. Accepting the first dialog goes to login.
        /// Declining it opens a second dialog, where accepting goes to login and declining discards
        /// the session. Each choice is tracked.
        /// </summary>
        public static async void HandleDebfriefExitAction()
        {
            var result = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(SummaryResource.SummaryStatisticExitDialogTitle, SummaryResource.SummaryStatisticExitDialogDescription, SummaryResource.SummaryStatisticExitDialogSignInButtonText, SummaryResource.SummaryStatisticExitDialogCancelButtonText);

            if (result)
            {
                TrackEvent("DebriefPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - SignIn Button");

                await NavigationHelper.RedirectToPage(new Pages.LoginModule.LoginPage());
            }
            else
            {
                TrackEvent("DebriefPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - NotNow Button");

                var result2 = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(SummaryResource.SummaryStatisticExitConfimrationDialogTitle, SummaryResource.SummaryStatisticExitConfimrationDialogDescription, SummaryResource.SummaryStatisticExitConfimrationDialogSignInButtonText, SummaryResource.SummaryStatisticExitConfimrationDialogDeleteButtonText);

                if (result2)
                {
                    TrackEvent("DebriefPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - SignIn Button");

                    await NavigationHelper.RedirectToPage(new Pages.LoginModule.LoginPage());
                }
                else
                {
                    // Clears the pending-session flag before leaving, then clears the session data
                    // only after navigation completes.
                    Preferences.Set(ApplicationPreferences.HasPendingSession, false);

                    TrackEvent("DebriefPage", Zalrevel.Events.Models.Enums.InteractionType.Click, "Modal Warning - Delete Button");

                    await NavigationHelper.RedirectToPage(new SessionLandingPage());

                    SessionRecordingManager.Selected.ClearSessionData(true);
                }
            }
        }

        #region Helpers

        void InitializeUI()
        {
            // With no UserInfo, both parts become empty and the text is a single space. That text
            // is not empty, so it still passes Submit's check.
            SessionNotes.Text = $"{UserManager.Current.UserInfo?.FirstName} {UserManager.Current.UserInfo?.LastName}";

            if (Device.RuntimePlatform == Device.iOS)
            {
                SubmitSessionName.On<iOS>().SetCanBecomeFirstResponder(true);

                // iOS only: focusing the editor lifts the bar by 8, and unfocusing restores it and
                // exits edit mode.
                SessionNotesEditor.Focused += (a, b) =>
                {
                    BottomBar.TranslationY = -8;
                };

                SessionNotesEditor.Unfocused += (a, b) =>
                {
                    BottomBar.TranslationY = 0;
                    CloseEditor();
                };
            }
        }

        /// <summary>
        /// This is the shared exit path. Hiding Submit here means it reappears only after the text
        /// changes again.
        /// </summary>
        void CloseEditor()
        {
            IsEditMode = false;
            SubmitSessionName.IsVisible = false;

            View.Unfocus();
        }

        #endregion
    }
}
