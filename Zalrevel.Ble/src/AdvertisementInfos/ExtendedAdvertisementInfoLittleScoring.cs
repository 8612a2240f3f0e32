using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.AdvertisementInfos
{
    /// <summary>
    /// Parses the little scoring payload: timestamp, compression counts, averages, ventilation
    /// count and no-flow percentage.
    /// </summary>
    public class ExtendedAdvertisementInfoLittleScoring : ExtendedAdvertisementInfo
    {
        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.LittleScoring;

        public uint TimeStampInMs
        {
            get => GetValue(defaultValue: 0U);
            private set => SetValue(value);
        }

        public ushort TotalCompressions
        {
            get => GetValue(defaultValue: (ushort) 0);
            private set => SetValue(value);
        }

        public ushort TotalCompressionsWithAdequateDepth
        {
            get => GetValue(defaultValue: (ushort) 0);
            private set => SetValue(value);
        }

        public ushort TotalCompressionsWithLeaning
        {
            get => GetValue(defaultValue: (ushort) 0);
            private set => SetValue(value);
        }

        public byte AverageCompressionRate
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte AverageCompressionDepth
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public ushort TotalVentilations
        {
            get => GetValue(defaultValue: (ushort) 0);
            private set => SetValue(value);
        }

        public byte PercentNoFlowTime
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public ExtendedAdvertisementInfoLittleScoring(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
            // Reads run in wire order from offset 0. Changing their order changes which bytes each
            // field gets.
            var currOffset = 0;

            TimeStampInMs                       = VariableManufacturerDataBytes.ToUInt32(ref currOffset);
            TotalCompressions                   = VariableManufacturerDataBytes.ToUInt16(ref currOffset);
            TotalCompressionsWithAdequateDepth  = VariableManufacturerDataBytes.ToUInt16(ref currOffset);
            TotalCompressionsWithLeaning        = VariableManufacturerDataBytes.ToUInt16(ref currOffset);
            AverageCompressionRate              = VariableManufacturerDataBytes.ToByte(ref currOffset);
            AverageCompressionDepth             = VariableManufacturerDataBytes.ToByte(ref currOffset);
            TotalVentilations                   = VariableManufacturerDataBytes.ToUInt16(ref currOffset);
            // The last field on the wire, read with a 0 fallback when the payload omits it.
            PercentNoFlowTime                   = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
        }

        /// <summary>
        /// Lists the parsed fields one per line. TimeStampInMs is not included.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(TotalCompressions)}={TotalCompressions}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(TotalCompressionsWithAdequateDepth)}={TotalCompressionsWithAdequateDepth}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(TotalCompressionsWithLeaning)}={TotalCompressionsWithLeaning}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(AverageCompressionRate)}={AverageCompressionRate}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(AverageCompressionDepth)}={AverageCompressionDepth}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(TotalVentilations)}={TotalVentilations}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleScoring)}.{nameof(PercentNoFlowTime)}={PercentNoFlowTime}");
            return $"{sb}";
        }
    }
}
