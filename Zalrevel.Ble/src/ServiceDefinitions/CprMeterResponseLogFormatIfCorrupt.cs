/*
 * Reads parameter byte 0 as a success flag, the opposite sense of the error flags in sibling
 * replies. The text always prints it.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogFormatIfCorrupt : CprMeterResponse
    {
        public bool IsSuccessful => Parameters.ToBoolean(0);

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {IsSuccessful}";
    }
}
