/*
 * Codes 0 to 4; Unknown is 0, so an uninitialised value reads as Unknown.
 */
namespace Zalrevel.Ble.Constants.Enums
{
    public enum BatteryLevel
    {
        Unknown = 0x00,

        Full    = 0x01,

        Good    = 0x02,

        Bad     = 0x03,

        Empty   = 0x04
    }
}
