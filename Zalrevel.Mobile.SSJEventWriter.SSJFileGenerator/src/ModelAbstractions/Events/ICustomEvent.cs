/*
 * Event that adds only an event_id string to the shared type and start time.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICustomEvent : IBaseEvent
    {
        [JsonProperty("event_id")]
        string EventId { get; set; }
    }
}
