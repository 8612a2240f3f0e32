/*
 * Builds the set-subdirectory command from a volume byte and an episode directory name. The name
 * is sent as ASCII text terminated by a zero byte.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogSetSubdir : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_SET_SUBDIR;

        public byte VolumeNumber { get; }
        public string EpisodeDirectoryName { get ; }

        public CprMeterCommandLogSetSubdir(byte volumeNumber, string episodeDirectoryName)
        {
            VolumeNumber = volumeNumber;
            EpisodeDirectoryName = episodeDirectoryName;
        }

        /// <summary>
        /// The layout is volume byte, ASCII name bytes, then zero. For example, volume 3 with the
        /// name "EP01" gives 1 + 4 + 1 = 6 parameter bytes. The terminator is appended even when
        /// the name is empty.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder()
            .Append(VolumeNumber)
            .AppendInAscii(EpisodeDirectoryName)
            .Append((byte) 0) //null-terminator
            .ToByteArray();

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {VolumeNumber} | {EpisodeDirectoryName}";
    }
}
