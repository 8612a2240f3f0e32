/*
 * Builds the write payload for a diagnostic I/O command. The three string properties are copied
 * into a private struct, which is serialized as a JSON object keyed by the field names IO, OP and
 * Value.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuDiagnosticIoControlPoint : IPredefinedWritableCharacteristicObject
    {
        public string IO { get; set; }

        public string OP { get; set; }

        public string Value { get; set; }

        public byte[] ToByteArray()
        {
            var lsuIoControlPoint = new LsuIoControlPointStruct
            {
                IO = IO,
                OP = OP,
                Value = Value
            }; 
            // Null properties are written as JSON null, not omitted.
            var jsonString =  JsonConvert.SerializeObject(lsuIoControlPoint);

            return new ByteArrayBuilder()
                .Append(jsonString)
                .ToByteArray();
        }
        private struct LsuIoControlPointStruct
        {
            public string IO;

            public string OP;

            public string Value;
        }
    }

    
}
