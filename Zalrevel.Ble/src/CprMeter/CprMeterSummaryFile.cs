/*
 * Decodes a raw summary buffer at fixed offsets, eagerly, in the constructor. The layout is year
 * 0–1, month 2, day 3, hour 4–5, minute 6, second 7, start 8–9, stop 10–11, inactivity 12, then
 * five two-byte counts at 13, 15, 17, 19 and 21. The buffer therefore needs at least 23 bytes.
 * SummaryDataFile keeps the caller's array itself.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.CprMeter
{
    public class CprMeterSummaryFile
    {
        public byte VolumeNumber { get; }
        public string EpisodeFolderName { get; }
        public int EpisodeId { get; }
        public byte[] SummaryDataFile { get; }

        // Data / Time of the summary file
        public DateTime DateTime { get; }
        public ushort StartTime { get; }
        public ushort StopTime { get; }
        public byte CompressionInactivityPercent { get; }

        public ushort NumCompressionTotal { get; }
        public ushort NumCompressionCorrectRelease { get; }
        public ushort NumCompressionAdequateDepth { get; }
        public ushort NumCompressionAdequateRate { get; }
        public ushort NumCompressionWithRateInfo { get; }

        internal CprMeterSummaryFile(byte volumeNumber, string episodeFolderName, int episodeId, byte[] summaryDataFile)
        {
            VolumeNumber = volumeNumber;
            EpisodeFolderName = episodeFolderName;
            EpisodeId = episodeId;
            SummaryDataFile = summaryDataFile;

            // The DateTime constructor throws ArgumentOutOfRangeException for out-of-range parts,
            // for example a zero month or an hour above 23. The result has Unspecified kind.
            DateTime = new DateTime(year: SummaryDataFile.ToUInt16(0), month: SummaryDataFile.ToByte(2), day: SummaryDataFile.ToByte(3), hour: SummaryDataFile.ToUInt16(4), minute: SummaryDataFile.ToByte(6), second: SummaryDataFile.ToByte(7));
            StartTime = SummaryDataFile.ToUInt16(8);
            StopTime = SummaryDataFile.ToUInt16(10);
            CompressionInactivityPercent = SummaryDataFile.ToByte(12);
            NumCompressionTotal = SummaryDataFile.ToUInt16(13);
            NumCompressionCorrectRelease = SummaryDataFile.ToUInt16(15);
            NumCompressionAdequateDepth = SummaryDataFile.ToUInt16(17);
            NumCompressionAdequateRate = SummaryDataFile.ToUInt16(19);
            NumCompressionWithRateInfo = SummaryDataFile.ToUInt16(21);
        }

        /// <summary>
        /// The "U" format converts to UTC and treats an Unspecified time as local. The printed time
        /// can therefore differ from the stored parts by the machine's UTC offset.
        /// </summary>
        public override string ToString() => $"{EpisodeFolderName} | {DateTime:U}";
    }
}
