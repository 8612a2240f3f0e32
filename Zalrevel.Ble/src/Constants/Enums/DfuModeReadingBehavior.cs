/*
 * Two-value setting; Manually is 0, so it is the default.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum DfuModeReadingBehavior
    {
        Manually = 0,

        AfterConnection = 1,
    }
}
