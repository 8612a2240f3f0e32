/*
 * Describes a session: its type and protocol as integer codes, a string identifier, the expected
 * duration as a double, a start timestamp as a long, and a nested episode duration. The
 * interface-typed EpisodeDuration property names ConcreteConverter with the EpisodeDuration class
 * from Models.SessionResults. It sets no NullValueHandling.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ISessionInfo
    {
        [JsonProperty(PropertyName = "session_type")]
        int? UserSessionType { get; set; }

        [JsonProperty(PropertyName = "session_id")]
        string SessionId { get; set; }

        [JsonProperty(PropertyName = "expected_session_duration")]
        double? ExpectedSessionDurationSec { get; set; }

        [JsonProperty(PropertyName = "protocol")]
        int? SessionProtocol { get; set; }

        [JsonProperty(PropertyName = "session_start_time")]
        long? SessionStartTimeUtc { get; set; }

        [JsonProperty(PropertyName = "episode_duration")]
        [JsonConverter(typeof(ConcreteConverter<EpisodeDuration>))]
        IEpisodeDuration EpisodeDuration { get; set; }
    }
}
