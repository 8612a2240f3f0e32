/*
 * Decodes a device-info advertisement payload into a timestamp, a four-part firmware version, a
 * session state, a battery level and five score reductions. The constructor reads them in wire
 * order with one shared offset, and the values are then exposed through read-only properties. The
 * five reductions are read with a zero default, and ToString renders the values one per line.
 */
using System;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public class ExtendedAdvertisementInfoLittleDeviceInfo : ExtendedAdvertisementInfo
    {
        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.LittleDeviceInfo;

        public uint TimeStampInMs
        {
            // This getter and the others in this class fall back to 0 when the base store holds no
            // value.
            get => GetValue(defaultValue: 0U);
            private set => SetValue(value);
        }

        public Version FirmwareVersion
        {
            get => GetValue<Version>();
            private set => SetValue(value);
        }

        public byte BatteryLevel
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public ZalrevelSessionState ZalrevelSessionState
        {
            get => GetValue(defaultValue: (ZalrevelSessionState) 0);
            private set => SetValue(value);
        }

        ///////////////////////////////////

        public byte CompressionFlowFractionScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte ExcessiveVentilationVolumeScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte HandPositionScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte PreVentsTooFewScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        public byte PreVentsTooManyScoreReduction
        {
            get => GetValue(defaultValue: (byte) 0);
            private set => SetValue(value);
        }

        ///////////////////////////////////

        public ExtendedAdvertisementInfoLittleDeviceInfo(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
            var currOffset = 0;

            // Reads through the base class's VariableManufacturerDataBytes from offset 0, not the
            // argument directly. Each call moves the shared offset past what it read, so the order
            // of these lines is the wire order.
            TimeStampInMs                            = VariableManufacturerDataBytes.ToUInt32(ref currOffset);
            // C# evaluates arguments left to right, so the four bytes after the timestamp become
            // major, minor, build and revision in that order; for example, 01 02 00 07 gives
            // 1.2.0.7.
            FirmwareVersion                          = new Version(VariableManufacturerDataBytes.ToByte(ref currOffset), VariableManufacturerDataBytes.ToByte(ref currOffset), VariableManufacturerDataBytes.ToByte(ref currOffset), VariableManufacturerDataBytes.ToByte(ref currOffset));
            // A plain cast with no range check, so a byte that matches no defined member is kept
            // as a bare number.
            ZalrevelSessionState                      = (ZalrevelSessionState) VariableManufacturerDataBytes.ToByte(ref currOffset);
            BatteryLevel                             = VariableManufacturerDataBytes.ToByte(ref currOffset);
            // From here on, ToByteOrDefault is called with a default of 0, whereas the fields
            // above use plain ToByte; these five reductions therefore report 0 wherever the helper
            // yields its default.
            CompressionFlowFractionScoreReduction    = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
            ExcessiveVentilationVolumeScoreReduction = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
            HandPositionScoreReduction               = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
            PreVentsTooFewScoreReduction             = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
            PreVentsTooManyScoreReduction            = VariableManufacturerDataBytes.ToByteOrDefault(ref currOffset, defaultValue: 0);
        }

        /// <summary>
        /// Builds one "prefix.Name=value" line per property, leaving out TimeStampInMs; AppendLine
        /// leaves a trailing newline after the last line.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(FirmwareVersion)}={FirmwareVersion}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(ZalrevelSessionState)}={ZalrevelSessionState}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(BatteryLevel)}={BatteryLevel}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(CompressionFlowFractionScoreReduction)}={CompressionFlowFractionScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(ExcessiveVentilationVolumeScoreReduction)}={ExcessiveVentilationVolumeScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(HandPositionScoreReduction)}={HandPositionScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(PreVentsTooFewScoreReduction)}={PreVentsTooFewScoreReduction}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(PreVentsTooManyScoreReduction)}={PreVentsTooManyScoreReduction}");
            return $"{sb}";
        }
    }
}
