/*
 * States of the manikin connection; None is value 0, so an unset field reads None.
 */
namespace TeamReporter.App.Shared.Models.ConnectionModule
{
    public enum ManikinConnectionState
    {
        None,
        Connecting,
        Connected,
        ConnectedButOutdated,
        ConnectionError,
        UnresolvedConnectionError,
        ManikinNotFound,
    }
}
