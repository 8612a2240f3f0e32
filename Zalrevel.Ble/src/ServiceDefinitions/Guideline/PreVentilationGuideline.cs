/*
 * Holds the pre-ventilation mode with a minimum and a maximum count, and converts them to and from
 * a payload of the enum followed by two bytes. Here the mode travels as a whole enum through
 * ToEnum and Append, not as the two packed bits used by the BLS settings classes.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class PreVentilationGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public PreVentilationsUsageCommand PreVentilationUsage { get; set; }
        public byte MinimumNumber { get; set; }
        public byte MaximumNumber { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            // The enum comes first, so the width that ToEnum reads decides where the two counts
            // start.
            PreVentilationUsage = byteArray.ToEnum<PreVentilationsUsageCommand>(ref offset);
            MinimumNumber = byteArray.ToByte(ref offset);
            MaximumNumber = byteArray.ToByte(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(PreVentilationUsage)
                .Append(MinimumNumber)
                .Append(MaximumNumber)
                .ToByteArray();
        }

        public override string ToString()
        {
            return $"{PreVentilationUsage}, {MinimumNumber}, {MaximumNumber}";
        }
    }
}
