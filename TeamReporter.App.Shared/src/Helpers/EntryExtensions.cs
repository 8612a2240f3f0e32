using Xamarin.Forms;

namespace TeamReporter.App.Shared.Helpers
{
    public static class EntryExtensions
    {
        /// <summary>
        /// Turns off the keyboard's suggestions and spell check, so typed names and passwords are
        /// not completed or kept by the keyboard.
        /// </summary>
        public static void PreventAutoFillKeyboard(this Entry entry)
        {
            entry.IsTextPredictionEnabled = false;
            entry.IsSpellCheckEnabled = false;
        }

        /// <summary>
        /// Puts the cursor after the last character, e.g. after a password is shown or hidden.
        /// </summary>
        public static void BlinkCursorAfterLastTypedSymbol(this Entry entry)
        {
            entry.CursorPosition = entry.Text?.Length ?? 0;
        }
    }
}
