/*
 * Names one-byte head tilt states 0 to 5 without gaps. OpenAirWay at 0 is the default, and the
 * values are exclusive states, not bits.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum HeadTiltState : byte
    {
        // ReSharper disable BadControlBracesIndent
        
        OpenAirWay          = 0x00,
        HeadTilt            = 0x01,
        HyperExtension      = 0x02,
        HyperFlexion        = 0x03,
        HyperFlexion2       = 0x04,
        HyperFlexion3       = 0x05
        
        // ReSharper restore BadControlBracesIndent
    }
}
