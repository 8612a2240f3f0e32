/*
 * Reads the first parameter byte as an error flag through ToBoolean. The text shows "Error" only
 * when that flag is set.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseBootloaderRequest : CprMeterResponse
    {
        public bool Error => Parameters.ToBoolean(0);

        public override string ToString() => Error ? $"{MessageId} | {SequenceNumber} | Error" : $"{MessageId} | {SequenceNumber}";
    }
}
