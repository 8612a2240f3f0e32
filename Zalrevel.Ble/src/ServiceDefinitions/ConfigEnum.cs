/*
 * Names one-byte configuration item codes. There is no zero member, so default(ConfigEnum) is an
 * unnamed value.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum ConfigEnum : byte
    {
        // ReSharper disable BadControlBracesIndent

        PacingThreshold = 0x01,
        SignalStrength  = 0x02,
        BatteryLevel5V  = 0x20,
        BatteryLevel12V = 0x21,
        Boot            = 0xAA,
        Other           = 0xFF

        // ReSharper restore BadControlBracesIndent
    }
}
