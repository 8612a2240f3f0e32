/*
 * Names one-byte pre-ventilation usage commands 0 to 3 without gaps. No at 0 is the default, and
 * each byte holds one option.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum PreVentilationsUsageCommand : byte
    {
        // ReSharper disable BadControlBracesIndent

        No                             = 0x00,
        AllowPreVents                  = 0x01,
        AllowPreVentsButScoreOnlyOnNumber = 0x02,
        AllowPreVentsButIgnore               = 0x03

        // ReSharper restore BadControlBracesIndent
    }

}
