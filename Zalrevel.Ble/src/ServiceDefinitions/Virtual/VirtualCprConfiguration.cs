/*
 * Converts the Virtual CPR settings between properties and a sixteen-byte payload in both
 * directions. FromByteArray walks the payload with a shared position and ToByteArray appends the
 * same properties in the same order, so the two methods must change together or a round trip
 * shifts every later field.
 */
#region

using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

#endregion

namespace Zalrevel.Ble.ServiceDefinitions.Virtual
{
    public class VirtualCprConfiguration : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte CompressionDepth { get; set; }
        public byte CompressionRelease { get; set; }
        public byte CompressionRate { get; set; }
        public byte CompressionWrongHandPosition { get; set; }
        public ushort VentilationVolume { get; set; }
        public ushort VentilationInflationTime { get; set; }
        public byte VentilationRate { get; set; }
        public byte PreVentilations { get; set; }
        public byte CompressionsPerSet { get; set; }
        public byte VentilationsPerSet { get; set; }
        public ushort CompressionToVentilationTransitionTime { get; set; }
        public ushort VentilationToCompressionTransitionTime { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var pos = 0;
            CompressionDepth = byteArray.ToByte(ref pos);
            CompressionRelease = byteArray.ToByte(ref pos);
            CompressionRate = byteArray.ToByte(ref pos);
            CompressionWrongHandPosition = byteArray.ToByte(ref pos);
            // Offsets: the four compression bytes fill 0 to 3, the two ventilation ushorts take 4
            // to 7, four single bytes fill 8 to 11, and the two transition ushorts take 12 to 15.
            VentilationVolume = byteArray.ToUInt16(ref pos);
            VentilationInflationTime = byteArray.ToUInt16(ref pos);
            VentilationRate = byteArray.ToByte(ref pos);
            PreVentilations = byteArray.ToByte(ref pos);
            CompressionsPerSet = byteArray.ToByte(ref pos);
            VentilationsPerSet = byteArray.ToByte(ref pos);
            CompressionToVentilationTransitionTime = byteArray.ToUInt16(ref pos);
            VentilationToCompressionTransitionTime = byteArray.ToUInt16(ref pos);
        }

        public byte[] ToByteArray()
        {
            // Append takes its overload from each property's type, while FromByteArray names its
            // reader explicitly, so changing a property's type means changing its reader too;
            // otherwise writes and reads disagree in width and every later offset shifts.
            return new ByteArrayBuilder()
                .Append(CompressionDepth)
                .Append(CompressionRelease)
                .Append(CompressionRate)
                .Append(CompressionWrongHandPosition)
                .Append(VentilationVolume)
                .Append(VentilationInflationTime)
                .Append(VentilationRate)
                .Append(PreVentilations)
                .Append(CompressionsPerSet)
                .Append(VentilationsPerSet)
                .Append(CompressionToVentilationTransitionTime)
                .Append(VentilationToCompressionTransitionTime)
                .ToByteArray();
        }
    }
}
