/*
 * Exposes the requested sub-block's parameter bytes as FileData without copying or trimming, and
 * logs them with ToDebugString.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseFileTransferRequestSubBlock : CprMeterResponse
    {
        public byte[] FileData => Parameters;

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {FileData.ToDebugString()}";
    }
}
