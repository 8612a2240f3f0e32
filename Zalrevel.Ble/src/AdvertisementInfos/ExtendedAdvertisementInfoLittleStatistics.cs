/*
 * Decodes a statistics advertisement into a timestamp plus a set of CPR scores and score
 * reductions. The constructor reads every field in a fixed order through one shared offset. The
 * properties, with private setters and zero defaults, expose the result, and ToString lists every
 * value except the timestamp.
 */
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public class ExtendedAdvertisementInfoLittleStatistics : ExtendedAdvertisementInfo
    {
        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.LittleStatistics;

        public uint TimeStampInMs
        {
            get => GetValue(defaultValue: 0U);
            private set => SetValue(value);
        }

        public byte CompressionScore
        {
            // This score and the others in this class report 0 until the constructor stores a
            // value.
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte IncompleteReleaseScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte DepthScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte TooLowCompressionRateScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte TooHighCompressionRateScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte PerSetCompressionsScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte VentilationScore
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte CprScore
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        /// <summary>
        /// The only two-byte field after the timestamp; in the payload it sits between CprScore and
        /// PerSetVentScoreReduction.
        /// </summary>
        public ushort NumberOfVentilationsWithAdequateVolume
        {
            get => GetValue(defaultValue: (ushort) 0);
            private set => SetValue(value);
        }

        public byte PerSetVentScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public ExtendedAdvertisementInfoLittleStatistics(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
            var currOffset = 0;

            // Every field here uses ToByte, ToUInt16 or ToUInt32 with no default path, unlike the
            // reductions in the device-info payload. If each reader advances by the size it reads,
            // the layout is 4 + 8 + 2 + 1 = 15 bytes, and PerSetVentScoreReduction sits at offset
            // 14.
            TimeStampInMs                          = VariableManufacturerDataBytes.ToUInt32(ref currOffset);
            CompressionScore                       = VariableManufacturerDataBytes.ToByte(ref currOffset);
            IncompleteReleaseScoreReduction        = VariableManufacturerDataBytes.ToByte(ref currOffset);
            DepthScoreReduction                    = VariableManufacturerDataBytes.ToByte(ref currOffset);
            TooLowCompressionRateScoreReduction    = VariableManufacturerDataBytes.ToByte(ref currOffset);
            TooHighCompressionRateScoreReduction   = VariableManufacturerDataBytes.ToByte(ref currOffset);
            PerSetCompressionsScoreReduction       = VariableManufacturerDataBytes.ToByte(ref currOffset);
            VentilationScore                       = VariableManufacturerDataBytes.ToByte(ref currOffset);
            CprScore                               = VariableManufacturerDataBytes.ToByte(ref currOffset);
            // Byte order for this value is whatever ToUInt16 uses; the following byte read starts
            // after it.
            NumberOfVentilationsWithAdequateVolume = VariableManufacturerDataBytes.ToUInt16(ref currOffset);
            PerSetVentScoreReduction               = VariableManufacturerDataBytes.ToByte(ref currOffset);
        }

        /// <summary>
        /// Writes one line per value in payload order, leaving out the timestamp; the final
        /// AppendLine leaves a trailing newline.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(CompressionScore)}={CompressionScore}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(IncompleteReleaseScoreReduction)}={IncompleteReleaseScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(DepthScoreReduction)}={DepthScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(TooLowCompressionRateScoreReduction)}={TooLowCompressionRateScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(TooHighCompressionRateScoreReduction)}={TooHighCompressionRateScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(PerSetCompressionsScoreReduction)}={PerSetCompressionsScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(VentilationScore)}={VentilationScore}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(CprScore)}={CprScore}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(NumberOfVentilationsWithAdequateVolume)}={NumberOfVentilationsWithAdequateVolume}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(PerSetVentScoreReduction)}={PerSetVentScoreReduction}");
            return $"{sb}";
        }
    }
}
