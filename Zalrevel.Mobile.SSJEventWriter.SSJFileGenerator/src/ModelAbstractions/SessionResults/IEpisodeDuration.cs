/*
 * Holds the start, end and length of an episode as nullable longs, nested in the session info
 * under episode_duration. Each of the three values is set independently.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IEpisodeDuration
    {
        [JsonProperty(PropertyName = "start_time")]
        long? StartTimeStamp { get; set; }

        [JsonProperty(PropertyName = "end_time")]
        long? StopTimeStamp { get; set; }

        [JsonProperty(PropertyName = "length_of_episode")]
        long? LengthOfEpisode { get; set; }
    }
}
