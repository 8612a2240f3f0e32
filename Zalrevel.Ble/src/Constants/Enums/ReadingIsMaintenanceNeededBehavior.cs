/*
 * Two-value setting; Manually is 0, so it is the default.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum ReadingIsMaintenanceNeededBehavior
    {
        Manually = 0,

        DuringConnection = 1,
    }
}
