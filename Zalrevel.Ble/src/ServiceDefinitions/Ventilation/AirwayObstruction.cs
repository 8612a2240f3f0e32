/*
 * Reads and writes a two-byte payload holding the left percentage then the right one; encoding and
 * decoding use the same order.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Ventilation
{
    public class AirwayObstruction : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        /// <summary>
        /// Both values are stored as bytes, so anything from 0 to 255 passes through; nothing here
        /// limits them to 100.
        /// </summary>
        public byte LeftPercentage { get; set; }
        public byte RightPercentage { get; set; }
        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            LeftPercentage = byteArray.ToByte(ref pos);
            RightPercentage = byteArray.ToByte(ref pos);
        }

        public byte[] ToByteArray() {
            return new ByteArrayBuilder()
                .Append(LeftPercentage)
                .Append(RightPercentage)
                .ToByteArray();
        }
        }
}
