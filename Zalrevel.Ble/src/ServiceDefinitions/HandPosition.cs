/*
 * Names one-byte hand position results: 0 is Ok, 1 to 5 name specific errors, 0xFE an unspecified
 * one, and 6 to 0xFD are unnamed.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum HandPosition : byte
    {
        // ReSharper disable BadControlBracesIndent
        
        Ok                      = 0x00,
        HandPosErrorLeft        = 0x01,
        HandPosErrorRight       = 0x02,
        HandPosErrorTooLow      = 0x03,
        HandPosErrorTooHigh     = 0x04,
        HandPosXiphoidError     = 0x05,
        HandPosUnspecifiedError = 0xFE
        
        // ReSharper restore BadControlBracesIndent
    }
}
