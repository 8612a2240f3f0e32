/*
 * Single-file request that sends the file name as a zero-terminated ASCII string and shows that
 * name when printed.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogGetSingleFile : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_GET_SINGLE_FILE;
        public string FileName { get; }
        public CprMeterCommandLogGetSingleFile(string fileName)
        {
            FileName = fileName;
        }
        /// <summary>
        /// The name is appended as ASCII, then one 0x00 byte marks its end; a new array is built on
        /// every read of Parameters.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder()
            .AppendInAscii(FileName)
            .Append((byte)0x00)
            .ToByteArray();
        public override string ToString()
        {
            return $"{MessageId} | {SequenceNumber} | {FileName}";
        }
    }
}
