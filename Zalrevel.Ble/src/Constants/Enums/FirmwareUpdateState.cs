/*
 * Implicit values 0 to 2; NoUpdateNeeded is the default at 0.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum FirmwareUpdateState
    {
        NoUpdateNeeded,

        UpdatePending,

        Updating
    }
}
