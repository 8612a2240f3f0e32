/*
 * Whether a saved session exists, with Unkown as the default value 0.
 */
namespace TeamReporter.App.Shared.Models
{
    public enum SavedSessionStatus
    {
        Unkown,
        HasSession,
        NoSession,
    }
}
