/*
 * A typed response that reports the prepared file's size and an error flag, both read from the
 * parameters on each access.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogSetSubdir : CprMeterResponse
    {
        /// <summary>
        /// Size of the file the request prepared.
        /// </summary>
        public uint FileSize => Parameters.ToUInt32(0);

        /// <summary>
        /// Offset 4 comes right after the four bytes of the uint size at offset 0.
        /// </summary>
        public bool Error => Parameters.ToBoolean(4);

        public override string ToString() => Error ? $"{MessageId} | {SequenceNumber} | {FileSize} bytes | Error" : $"{MessageId} | {SequenceNumber} | {FileSize} bytes";
    }
}
