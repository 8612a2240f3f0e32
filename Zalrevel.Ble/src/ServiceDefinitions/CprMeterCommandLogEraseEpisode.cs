/*
 * Erase-episode command that sends the episode directory name as a zero-terminated ASCII string.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogEraseEpisode : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_ERASE_EPISODE;
        public string EpisodeDirectoryName { get; }
        public CprMeterCommandLogEraseEpisode(string episodeDirectoryName)
        {
            EpisodeDirectoryName = episodeDirectoryName;
        }
        /// <summary>
        /// A single 0x00 byte follows the ASCII text and marks where the name ends; the array is
        /// rebuilt from the property on every read of Parameters.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder()
            .AppendInAscii(EpisodeDirectoryName)
            .Append((byte)0x00)
            .ToByteArray();
        public override string ToString()
        {
            return $"{MessageId} | {SequenceNumber} | {EpisodeDirectoryName}";
        }
    }
}
