/*
 * Perfect is 0 and the default; values rise through Good to Bad.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum SignalStrength
    {
        Perfect = 0,

        Good = 1,

        Bad = 2
    }
}
