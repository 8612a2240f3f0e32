/*
 * Names the one-byte charging state codes 0 to 7 without gaps. Each byte holds a single state, and
 * NotCharging at 0 is the default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum LsuChargingState : byte
    {
        // ReSharper disable BadControlBracesIndent

        NotCharging            = 0x00,
        InitialisingCharging   = 0x01,
        FastCharging           = 0x02,
        SlowCharging           = 0x03,
        SlowChargingLowCurrent = 0x04,
        TrickleCharging        = 0x05,
        WaitingForBattery      = 0x06,
        Charged                = 0x07

        // ReSharper restore BadControlBracesIndent
    }

}
