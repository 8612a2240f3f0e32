/*
 * Holds one immutable sample from a CPR meter session as time, depth, release force and optional
 * peak force. Only this library can build one. ToString tags the values with ms, mm, g and kg, and
 * a null PeakForce prints as empty.
 */
namespace Zalrevel.Ble.CprMeter
{
    public class CprMeterSessionFileRecord
    {
        public uint Time { get; }
        public byte CompressionDepth { get; }
        public ushort ReleaseForce { get; }
        public byte? PeakForce { get; }

        internal CprMeterSessionFileRecord(uint time, byte compressionDepth, ushort releaseForce, byte? peakForce)
        {
            Time = time;
            CompressionDepth = compressionDepth;
            ReleaseForce = releaseForce;
            PeakForce = peakForce;
        }

        public override string ToString() => $"{Time}ms | {CompressionDepth}mm | {ReleaseForce}g | {PeakForce}kg";
    }
}
