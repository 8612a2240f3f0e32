/*
 * Each nonzero member is a distinct bit from 0x01 to 0x40, so several can be OR-ed into one byte,
 * e.g. FaceTop | FaceChin = 0x18. Unknown is zero.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum MaskSealStatusFlags : byte
    {
        // ReSharper disable BadControlBracesIndent
        
        Unknown            = 0x00,
        EGripLeftHandSide  = 0x01,
        EGripRightHandSide = 0x02,
        EGripOnChinSoftTissue = 0x04,
        FaceTop            = 0x08,
        FaceChin           = 0x10,
        FaceLeft           = 0x20,
        FaceRight          = 0x40
        
        // ReSharper restore BadControlBracesIndent
    }

}
