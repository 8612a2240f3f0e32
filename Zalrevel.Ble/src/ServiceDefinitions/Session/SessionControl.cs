/*
 * Reads and writes the session control characteristic as a command followed by two byte counts,
 * one for a compression series and one for a ventilation series. FromByteArray and ToByteArray use
 * the same field order, so a written value reads back the same way.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Session
{
    public class SessionControl : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public SessionControlCommand Control { get; set; }
        public byte NumberOfCompressionsInASeries { get; set; }
        public byte NumberOfVentilationsInASeries { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var startIndex = 0;

            // The read order must match the Append order in ToByteArray.
            Control = byteArray.ToEnum<SessionControlCommand>(ref startIndex);
            NumberOfCompressionsInASeries = byteArray.ToByte(ref startIndex);
            NumberOfVentilationsInASeries = byteArray.ToByte(ref startIndex);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(Control)
                .Append(NumberOfCompressionsInASeries)
                .Append(NumberOfVentilationsInASeries)
                .ToByteArray();
        }
    }
}
