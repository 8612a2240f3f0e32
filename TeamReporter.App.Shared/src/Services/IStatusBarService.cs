/*
 * Declares a pair of calls that hide and show the status bar.
 */
namespace TeamReporter.App.Shared.Services
{
    public interface IStatusBarService
    {
        void HideStatusBar();
        void ShowStatusBar();
    }
}
