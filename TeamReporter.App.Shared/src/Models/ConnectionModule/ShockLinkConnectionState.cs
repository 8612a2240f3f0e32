/*
 * Two shock link connection states; NotFound is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.ConnectionModule
{
    public enum ShockLinkConnectionState
    {
        NotFound,
        Connecting,
    }
}
