/*
 * Decodes an eight-byte payload into one activation level per mask region, one unsigned byte each,
 * in the order top, chin, then left and right nose, cheekbone and mouth.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class MaskSealActivationLevel : IPredefinedReadableCharacteristicObject
    {
        /// <summary>
        /// The setters are private, so FromByteArray is the only way to fill these values; the type
        /// has no encoder and is read-only over the link.
        /// </summary>
        public byte Top { get; private set; }
        public byte Chin { get; private set; }
        public byte LHNose { get; private set; }
        public byte RHNose { get; private set; }
        public byte LHCheekbone { get; private set; }
        public byte RHCheekbone { get; private set; }
        public byte LHMouth { get; private set; }
        public byte RHMouth { get; private set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            Top = byteArray.ToByte(ref pos);
            Chin = byteArray.ToByte(ref pos);
            LHNose = byteArray.ToByte(ref pos);
            RHNose = byteArray.ToByte(ref pos);
            LHCheekbone = byteArray.ToByte(ref pos);
            RHCheekbone = byteArray.ToByte(ref pos);
            LHMouth = byteArray.ToByte(ref pos);
            RHMouth = byteArray.ToByte(ref pos);
        }
    }
}
