/*
 * Carries the serial number as a JSON string value. Reading decodes UTF-8 JSON, and writing
 * encodes the serialized string back to UTF-8.
 */
using System.Linq;
using System.Text;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;
using Newtonsoft.Json;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuSerialNumberConfiguration : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public string SerialNumberConfiguration { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            if (byteArray is null || !byteArray.Any()) return;
        
            var jsonString = byteArray.ToUtf8String();
            SerialNumberConfiguration = JsonConvert.DeserializeObject<string>(jsonString);
        }

        public byte[] ToByteArray()
        {
            // A null serial number serializes to the text null. Any other value is written with
            // JSON quotes and escapes, not as bare text.
            var jsonString = JsonConvert.SerializeObject(SerialNumberConfiguration);
            var utf8EncodingObject = new UTF8Encoding();
            
            return utf8EncodingObject.GetBytes(jsonString);
        }
    }
}
