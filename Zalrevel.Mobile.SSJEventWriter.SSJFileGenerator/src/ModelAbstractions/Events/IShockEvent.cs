/*
 * Shock delivery event with a pause time before the shock, a pause time after it and a total. Each
 * is a nullable double, so an unknown value can stay null.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Events
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface IShockEvent : IBaseEvent
    {
        [JsonProperty("preshock_time")]
        double? BeforeShockTime { get; set; }

        [JsonProperty("postshock_time")]
        double? AfterShockTime { get; set; }

        [JsonProperty("totalshock_time")]
        double? TotalDuration { get; set; }
    }
}
