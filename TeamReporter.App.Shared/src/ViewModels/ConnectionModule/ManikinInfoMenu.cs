/*
 * Lists the two menu choices: Manikin is 0 and Shocklink is 1.
 */
namespace TeamReporter.App.Shared.ViewModels.ConnectionModule
{
    public enum ManikinInfoMenu
    {
        Manikin = 0,
        Shocklink,
    }
}
