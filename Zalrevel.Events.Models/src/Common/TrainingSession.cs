/*
 * Describes one training session. Type and name are required; everything else is optional and is
 * dropped when null.
 */
using System;
using Zalrevel.Events.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TrainingSession
    {
        [JsonProperty("expected_duration_s", Required = Required.Default)]
        public int? ExpectedDurationS { get; set; }

        [JsonProperty("type", Required = Required.DisallowNull)]
        public string Type { get; set; }

        [JsonProperty("name", Required = Required.DisallowNull)]
        public string Name { get; set; }

        /// <summary>
        /// CprProtocol is a non-nullable enum, so it is always written even though the key is
        /// optional. When unset it is SingleRescuerCpr, written as "single_rescuer_cpr".
        /// </summary>
        [JsonProperty("cpr_protocol", Required = Required.Default)]
        public CprProtocol CprProtocol { get; set; }

        [JsonProperty("debriefer", Required = Required.Default)]
        public string Debriefer { get; set; }

        [JsonProperty("number_of_participants", Required = Required.Default)]
        public int? NumberOfParticipants { get; set; }
        
        /// <summary>
        /// DurationMs is an int of milliseconds, so the longest duration it can hold is about 24.8
        /// days.
        /// </summary>
        [JsonProperty("duration_ms", Required = Required.Default)]
        public int? DurationMs { get; set; }

        [JsonProperty("session_timestamp_ms", Required = Required.Default)]
        public long? SessionTimestampMs { get; set; }
        
        /// <summary>
        /// The JSON key is matched exactly as written here, so changing it changes the wire format.
        /// </summary>
        [JsonProperty("is_virtual_simualtor", Required = Required.Default)]
        public bool? IsVirtualSimulator { get; set; }
    }
}
