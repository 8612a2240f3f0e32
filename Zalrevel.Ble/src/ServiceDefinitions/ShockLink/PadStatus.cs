/*
 * Wraps a single OverridePadsEnum value that the characteristic carries both ways: FromByteArray
 * reads it from the start of the payload and ToByteArray writes it back as the only item.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.ShockLink
{
    public class PadStatus : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public OverridePadsEnum Status { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            Status = byteArray.ToEnum<OverridePadsEnum>(ref pos);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(Status)
                .ToByteArray();
        }
    }
}
