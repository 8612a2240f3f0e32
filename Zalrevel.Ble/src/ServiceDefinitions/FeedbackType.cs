/*
 * Names one-byte feedback type codes 0x00 to 0x0A without gaps. Each byte holds one type, not a
 * bit set, and CprInactivity at 0x00 is the default value.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum FeedbackType : byte
    {
        // ReSharper disable BadControlBracesIndent
        
        CprInactivity            = 0x00,
        CompressionInactivity    = 0x01,
        VentilationInactivity    = 0x02,
        IncompleteRelease        = 0x03,
        CompressionDepthTooShallow = 0x04,
        CompressionDepthTooDeep  = 0x05,
        CompressionRateTooSlow   = 0x06,
        CompressionRateTooFast   = 0x07,
        VentilationVolumeTooLow  = 0x08,
        VentilationVolumeTooHigh = 0x09,
        VentilationRateTooLow    = 0x0A
        
        // ReSharper restore BadControlBracesIndent
    }
}
