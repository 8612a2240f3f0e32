/*
 * Holds a guideline's ventilation counts: per cycle for one rescuer and for two, as single bytes,
 * and a minimum count for ventilations-only mode as a 16-bit value. Reading and writing share one
 * field order, so a written value parses back to the same fields.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class VentilationCountGuideline : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
    {
        public byte NumberOfVentilationsPerCycleForSingleRescuerCpr { get; set; }
        public byte NumberOfVentilationsPerCycleForTwoRescuerCpr { get; set; }
        public ushort MinimumNumberOfVentilationsForVentilationsOnly { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            NumberOfVentilationsPerCycleForSingleRescuerCpr = byteArray.ToByte(ref position);
            NumberOfVentilationsPerCycleForTwoRescuerCpr = byteArray.ToByte(ref position);
            // With each one-byte read advancing the cursor by one, this 16-bit field starts at
            // offset 2.
            MinimumNumberOfVentilationsForVentilationsOnly = byteArray.ToUInt16(ref position);
        }

        public byte[] ToByteArray()
        {
            return  new ByteArrayBuilder()
                .Append(NumberOfVentilationsPerCycleForSingleRescuerCpr)
                .Append(NumberOfVentilationsPerCycleForTwoRescuerCpr)
                .Append(MinimumNumberOfVentilationsForVentilationsOnly)
                .ToByteArray();
        }
    }
}
