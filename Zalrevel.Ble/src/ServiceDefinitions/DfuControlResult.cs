/*
 * Names the one-byte DFU control result codes 0 to 7 without gaps. ApplicationMode is 0, so it is
 * also the default, and bytes above 7 are unnamed.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum DfuControlResult : byte
    {
        // ReSharper disable BadControlBracesIndent

        ApplicationMode         = 0,
        Success                 = 1,
        InvalidState            = 2,
        TargetNotSupported      = 3,
        InvalidParameter        = 4,
        TargetCommunicationError= 5,
        UpgradeSuccess          = 6,
        InitPacketInvalid       = 7

        // ReSharper restore BadControlBracesIndent
    }
}
