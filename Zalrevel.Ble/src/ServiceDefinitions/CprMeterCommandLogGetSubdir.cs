/*
 * Subdirectory request that sends the folder name as a zero-terminated ASCII string and shows that
 * name when printed.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogGetSubdir : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_GET_SUBDIR;
        public string FolderName { get; }
        public CprMeterCommandLogGetSubdir(string folderName)
        {
            FolderName = folderName;
        }
        /// <summary>
        /// The folder name is appended as ASCII, then one 0x00 byte marks its end; a new array is
        /// built on every read of Parameters.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder()
            .AppendInAscii(FolderName)
            .Append((byte)0x00)
            .ToByteArray();
        public override string ToString()
        {
            return $"{MessageId} | {SequenceNumber} | {FolderName}";
        }
    }
}
