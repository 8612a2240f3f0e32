/*
 * Reads and writes the same three-key JSON object. Both directions go through one private struct,
 * so its field names serve as the keys either way.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    /// <summary>
    /// Same JSON shape as LsuDiagnosticIoControlPoint, with keys IO, OP and Value. The device
    /// sends it back, so it is read as well.
    /// </summary>
    public class LsuDiagnosticIoControlPointResponse : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public string IO { get; set; }

        public string OP { get; set; }

        public string Value { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns early and keeps the previous values.
            if (byteArray is null || !byteArray.Any())
                return;

            // A missing key leaves its struct field null, and that null then replaces the current
            // value. Invalid JSON throws from JsonConvert.
            var lsuIoControlPointResponse = JsonConvert.DeserializeObject<LsuIoControlPointResponseStruct>(byteArray.ToUtf8String());

            IO = lsuIoControlPointResponse.IO;
            OP = lsuIoControlPointResponse.OP;
            Value = lsuIoControlPointResponse.Value;
        }

        public byte[] ToByteArray()
        {
            var lsuIoControlPointResponse = new LsuIoControlPointResponseStruct
            {
                IO = IO,
                OP = OP,
                Value = Value
            };
            var jsonString =  JsonConvert.SerializeObject(lsuIoControlPointResponse);

            return new ByteArrayBuilder()
                .Append(jsonString)
                .ToByteArray();
        }
        /// <summary>
        /// The field names are the JSON keys in both directions, so renaming a field changes the
        /// wire format.
        /// </summary>
        private struct LsuIoControlPointResponseStruct
        {
            public string IO;

            public string OP;

            public string Value;
        }
    }

    
}
