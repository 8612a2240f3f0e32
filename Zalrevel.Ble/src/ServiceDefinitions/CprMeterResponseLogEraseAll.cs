/*
 * Treats parameter byte 0 of the erase-all reply as an error flag. "Error" is appended to the text
 * only when it is true.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogEraseAll : CprMeterResponse
    {
        public bool Error => Parameters.ToBoolean(0);

        public override string ToString() => Error ? $"{MessageId} | {SequenceNumber} | Error" : $"{MessageId} | {SequenceNumber}";
    }
}
