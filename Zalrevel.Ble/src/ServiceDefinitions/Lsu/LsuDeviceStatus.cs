/*
 * Reads a UTF-8 JSON status object with Status and Date keys. It keeps the status text and parses
 * the date string in a fixed minute-precision format.
 */
using System;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuDeviceStatus : IPredefinedReadableCharacteristicObject
    {
        private const string _dateFormat = "yyyy-MM-ddTHH:mmZ";

        public string DeviceStatus { get; set; }
        public DateTime? Date { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns before parsing and leaves both properties at their
            // previous values.
            if (byteArray is null || !byteArray.Any())
                return;

            var jsonString = byteArray.ToUtf8String();
            var statistics = JsonConvert.DeserializeObject<LsuDeviceStatusStruct>(jsonString);
            DateTime.TryParseExact(statistics.DateString, _dateFormat, null, System.Globalization.DateTimeStyles.None, out var dateDateTime);

            DeviceStatus = statistics.DevStatus;
            // Date is never set to null here. A missing or unparsable date string makes
            // TryParseExact fail and stores DateTime.MinValue.
            Date = dateDateTime;
        }

        private struct LsuDeviceStatusStruct
        {
            [JsonProperty(PropertyName = "Status")]
            internal string DevStatus { get; set; }

            [JsonProperty(PropertyName = "Date")]
            internal string DateString { get; set; }
        }
    }
}
