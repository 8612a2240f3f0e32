/*
 * Exposes an incomplete debug-console reply's parameter bytes unchanged as ResponseData. The log
 * text is formed with ToDebugString.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseDebugConsoleIncomplete : CprMeterResponse
    {
        public byte[] ResponseData => Parameters;

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {ResponseData.ToDebugString()}";
    }
}
