/*
 * Fields shared by every event. Order -2 places event_type and start_time ahead of properties that
 * keep the default order in written JSON.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IBaseEvent
    {
        [JsonProperty("event_type", Order = -2)]
        string EventType { get; set; }

        [JsonProperty("start_time", Order = -2)]
        double? StartTime { get; set; }
    }
}
