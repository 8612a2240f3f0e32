using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseLogGetRtcValid : CprMeterResponse
    {
        /// <summary>
        /// Number of the episode the clock was validated for.
        /// </summary>
        public uint EpisodeNumber => Parameters.ToUInt32(0);

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {EpisodeNumber}";
    }
}
