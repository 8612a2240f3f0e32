using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogGetAllSummaryFiles : CprMeterResponse
    {
        /// <summary>
        /// This is the file size of the summary archive created from the Get All request.
        /// </summary>
        public uint FileSize => Parameters.ToUInt32(0);

        public bool Error => Parameters.ToBoolean(4);

        public override string ToString() => Error ? $"{MessageId} | {SequenceNumber} | {FileSize} bytes | Error" : $"{MessageId} | {SequenceNumber} | {FileSize} bytes";
    }
}
