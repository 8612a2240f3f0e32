/*
 * Decodes a binary session summary of six unsigned 16-bit counts and averages, read in a fixed
 * order through one shared cursor.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class GeneralVentilationStatistics: IPredefinedReadableCharacteristicObject
    {
        public ushort NumberOfVentilations { get; set; }
        public ushort TotalNumberOfVentilationCycles { get; set; }
        public ushort AverageNumberOfVentilationsPerCycle { get; set; }
        public ushort MinNumberOfVentilationsPerCycle { get; set; }
        public ushort MaxNumberOfVentilationsPerCycle { get; set; }
        public ushort AvgInflationTime { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // The cursor starts at 0, and each read advances it past the field just read. The
            // property order here is the wire order.
            var startIndex = 0;

            NumberOfVentilations = byteArray.ToUInt16(ref startIndex);
            TotalNumberOfVentilationCycles = byteArray.ToUInt16(ref startIndex);
            AverageNumberOfVentilationsPerCycle = byteArray.ToUInt16(ref startIndex);
            MinNumberOfVentilationsPerCycle = byteArray.ToUInt16(ref startIndex);
            MaxNumberOfVentilationsPerCycle = byteArray.ToUInt16(ref startIndex);
            // AvgInflationTime is read last, so any change to an earlier field shifts where it is
            // read from.
            AvgInflationTime = byteArray.ToUInt16(ref startIndex);
        }
    }
}
