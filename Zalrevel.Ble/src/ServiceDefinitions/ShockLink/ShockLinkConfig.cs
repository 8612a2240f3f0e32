/*
 * Pairs a ConfigEnum selector with a 16-bit value; the payload holds the enum first and the ushort
 * right after it, and ToByteArray appends them in that same order so reading and writing match.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.ShockLink
    {
    public class ShockLinkConfig : IPredefinedReadableCharacteristicObject,
        IPredefinedWritableCharacteristicObject
    {
        public ConfigEnum ConfigEnum { get; set; }

        public ushort Value { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            ConfigEnum = byteArray.ToEnum<ConfigEnum>(ref pos);
            Value = byteArray.ToUInt16(ref pos);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(ConfigEnum)
                .Append(Value)
                .ToByteArray();
        }
    }
}
