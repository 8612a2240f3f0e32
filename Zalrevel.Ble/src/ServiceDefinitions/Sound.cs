/*
 * Names one-byte sound states 0 to 3, plus NotSupported at 0xFF. NoSoundPlaying at 0 is the
 * default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum Sound : byte
    {
        // ReSharper disable BadControlBracesIndent

        NoSoundPlaying      = 0x00,
        InternalSoundPlaying= 0x01,
        LocateManikinSound  = 0x02,
        Cry                 = 0x03,
        NotSupported        = 0xFF

        // ReSharper restore BadControlBracesIndent
    }
}
