/*
 * Two-value setting; WhenNeeded is 0, so it is the default.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum ServicesExplorationBehavior
    {
        WhenNeeded = 0,
    
        DuringConnection = 1,
    }
}
