/*
 * Carries only the participant identifier, written as a string under participant_id.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IParticipant
    {
        [JsonProperty(PropertyName = "participant_id")]
        string ParticipantId { get; set; }
    }
}
