/*
 * Exposes the whole parameter block of a bootloader packet reply as Payload and logs it using
 * ToDebugString.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseBootloaderPacket : CprMeterResponse
    {
        public byte[] Payload => Parameters;

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {Payload.ToDebugString()}";
    }
}
