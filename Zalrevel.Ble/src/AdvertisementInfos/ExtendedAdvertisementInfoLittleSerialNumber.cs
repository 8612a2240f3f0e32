/*
 * Decodes a serial-number advertisement: a 32-bit timestamp followed by text that is read as UTF-8
 * and passed through SanitizeSerialNumber before it is stored.
 */
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Helpers;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public class ExtendedAdvertisementInfoLittleSerialNumber : ExtendedAdvertisementInfo
    {
        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.LittleSerialNumber;

        public uint TimeStampInMs
        {
            get => GetValue(defaultValue: 0U);
            private set => SetValue(value);
        }

        public string SerialNumber
        {
            get => GetValue(defaultValue: default(string));
            private set => SetValue(value);
        }

        public ExtendedAdvertisementInfoLittleSerialNumber(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
            var currOffset = 0;

            // The timestamp comes first, and the string read then starts at the offset this call
            // leaves behind.
            TimeStampInMs = VariableManufacturerDataBytes.ToUInt32(ref currOffset);
            SerialNumber  = VariableManufacturerDataBytes.ToUtf8String(ref currOffset).SanitizeSerialNumber();
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            // Prints only the serial number; the timestamp is left out.
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoLittleSerialNumber)}.{nameof(SerialNumber)}={SerialNumber}");
            return $"{sb}";
        }
    }
}
