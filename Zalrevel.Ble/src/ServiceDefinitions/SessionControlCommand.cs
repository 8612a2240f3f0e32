/*
 * Names one-byte session commands 0 to 4 without gaps, plus Config at 0xFF. Stop at 0 is the
 * default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum SessionControlCommand : byte
    {
        // ReSharper disable BadControlBracesIndent

        Stop        = 0x00,
        Abort       = 0x01,
        Pause       = 0x02,
        Start       = 0x03,
        Autostart   = 0x04,
        Config      = 0xFF

        // ReSharper restore BadControlBracesIndent
    }
}
