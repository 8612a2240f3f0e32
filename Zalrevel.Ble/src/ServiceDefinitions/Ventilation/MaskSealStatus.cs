/*
 * Decodes a single MaskSealStatusFlags value and exposes seven boolean views of it, one per named
 * flag, so callers can test grip and face contact without bit masks.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class MaskSealStatus : IPredefinedReadableCharacteristicObject
    {
        public MaskSealStatusFlags Flag { get; set; }

        /// <summary>
        /// Each Is property is recomputed from Flag on every access, so assigning Flag also changes
        /// them; HasFlag is true only when every bit of the tested flag is set.
        /// </summary>
        public bool IsEGripLeftHandSide => Flag.HasFlag(MaskSealStatusFlags.EGripLeftHandSide);
        public bool IsEGripRightHandSide => Flag.HasFlag(MaskSealStatusFlags.EGripRightHandSide);
        public bool IsEGripOnChinSoftTissue => Flag.HasFlag(MaskSealStatusFlags.EGripOnChinSoftTissue);
        public bool IsFaceChin => Flag.HasFlag(MaskSealStatusFlags.FaceChin);
        public bool IsFaceTop => Flag.HasFlag(MaskSealStatusFlags.FaceTop);
        public bool IsFaceLeft => Flag.HasFlag(MaskSealStatusFlags.FaceLeft);
        public bool IsFaceRight => Flag.HasFlag (MaskSealStatusFlags.FaceRight);
        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            Flag = byteArray.ToEnum<MaskSealStatusFlags>(ref pos);
        }
    }
}
