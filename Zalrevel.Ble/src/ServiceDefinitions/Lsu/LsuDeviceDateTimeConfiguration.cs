/*
 * Converts a device date-time to and from a UTF-8 string in one fixed minute-precision format,
 * used for both reading and writing the characteristic.
 */
using System;
using System.Text;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuDeviceDateTimeConfiguration : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        private const string _dateFormat = "yyyy-MM-ddTHH:mmZ";

        public DateTime DateTimeConfiguration { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var dateString = byteArray.ToUtf8String();
            // A string that does not match the format leaves dateObject at default(DateTime). A
            // bad read therefore stores DateTime.MinValue instead of throwing.
            DateTime.TryParseExact(dateString, _dateFormat, null, System.Globalization.DateTimeStyles.None, out var dateObject);
            DateTimeConfiguration = dateObject;
        }

        public byte[] ToByteArray()
        {
            var utf8EncodingObject = new UTF8Encoding();
            return utf8EncodingObject.GetBytes(DateTimeConfiguration.ToString(_dateFormat));
        }
    }
}
