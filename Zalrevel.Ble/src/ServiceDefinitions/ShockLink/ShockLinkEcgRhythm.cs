/*
 * Carries one ShockLinkEcgRhythms value through the characteristic in both directions, decoded
 * from the start of the payload and encoded back as the only item, so the wire form is just the
 * enum.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.ShockLink
{
    public class ShockLinkEcgRhythm : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public ShockLinkEcgRhythms Rythms { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            Rythms = byteArray.ToEnum<ShockLinkEcgRhythms>(ref pos);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(Rythms)
                .ToByteArray();
        }
    }
}
