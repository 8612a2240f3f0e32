using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    /// <summary>
    /// Same JSON shape as LsuDiagnosticIoControlPoint, with keys IO, OP and Value.
    /// </summary>
    public class LsuDiagnosticIoControlPointResponse : IPredefinedWritableCharacteristicObject
    {
        public string IO { get; set; }

        public string OP { get; set; }

        public string Value { get; set; }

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
        /// The field names become the JSON keys, so renaming any of them changes the wire format.
        /// </summary>
        private struct LsuIoControlPointResponseStruct
        {
            public string IO;

            public string OP;

            public string Value;
        }
    }

    
}
