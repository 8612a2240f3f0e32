/*
 * Implicit values 0 to 3; Disconnected is 0 and thus the default.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum ConnectionState
    {
        Disconnected,

        Connecting,

        Connected,

        Disconnecting
    }
}
