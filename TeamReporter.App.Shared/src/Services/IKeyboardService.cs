/*
 * Declares one call that dismisses the on-screen keyboard from shared code.
 */
namespace TeamReporter.App.Shared.Services
{
    public interface IKeyboardService
    {
        void HideKeyboard();
    }
}
