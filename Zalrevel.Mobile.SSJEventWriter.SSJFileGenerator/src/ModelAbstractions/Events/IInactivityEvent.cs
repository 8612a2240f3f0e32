/*
 * Event marking a gap in compressions; its length is written as inactivity_duration and named
 * CompressionInactivityTime in code.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IInactivityEvent : IBaseEvent
    {
        [JsonProperty("inactivity_duration")]
        double? CompressionInactivityTime { get; set; }
    }
}
