/*
 * Two-value setting; WhenNeeded is 0 and therefore the default value.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum AuthenticationBehavior
    {
        WhenNeeded = 0,

        DuringConnection = 1,
    }
}
