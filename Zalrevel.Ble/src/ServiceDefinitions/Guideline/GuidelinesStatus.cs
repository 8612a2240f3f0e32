/*
 * Decodes a read-only status record made of a guideline number followed by a flag set. Flag is
 * kept whole and also split into five booleans with HasFlag, so after a read the booleans always
 * match Flag. All setters are private, so FromByteArray is the only way these values change.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class GuidelinesStatus : IPredefinedReadableCharacteristicObject
    {
        public byte Number { get; private set; }
        public GuidelinesStatusFlag Flag { get; private set; }
        public bool IsDefault { get; private set; }
        public bool IsOfficial { get; private set; }
        public bool IsActive { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool IsValid { get; private set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            Number = byteArray.ToByte(ref offset);
            Flag = byteArray.ToEnum<GuidelinesStatusFlag>(ref offset);
            // HasFlag is true only when every bit of the named member is set in Flag.
            IsDefault = Flag.HasFlag(GuidelinesStatusFlag.IsDefault);
            IsOfficial = Flag.HasFlag(GuidelinesStatusFlag.IsOfficial);
            IsActive = Flag.HasFlag(GuidelinesStatusFlag.IsActive);
            IsReadOnly = Flag.HasFlag(GuidelinesStatusFlag.IsReadOnly);
            IsValid = Flag.HasFlag(GuidelinesStatusFlag.IsValid);
        }

        public override string ToString()
        {
            return $"{Number}: {Flag}";
        }
    }
}
