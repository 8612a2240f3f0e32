/*
 * Defines the JSON envelope for every event, which wraps a payload of type T with session,
 * application and device fields. Event<T> works out its own event type from T through
 * EnumClassAttributeMapper. It also reads its schema version from the assembly's informational
 * version. FromJson and Serialize<T>.ToJson both use the shared Converter.Settings, so text
 * written by one can be read back by the other.
 */
using System;
using System.Reflection;
using Zalrevel.Events.Models.Enums;
using Zalrevel.Events.Models.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Base
{
    /// <summary>
    /// ItemNullValueHandling.Ignore leaves null-valued properties out of the JSON instead of
    /// writing them as null.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Event<T> where T : class
    {
        [JsonProperty("event_uid", Required = Required.DisallowNull)]
        public string EventUid { get; set; }

        [JsonProperty("event_type", Required = Required.DisallowNull)]
        public EventType EventType { get; } = EnumClassAttributeMapper.GetEnumValue<T, EventType>();

        [JsonProperty("event_data_schema", Required = Required.DisallowNull)]
        public string EventDataSchema
        {
            get
            {
                // Recomputed on each read. It keeps the text before the first '+', so "2.3.0+abc"
                // becomes "2.3.0". Indexing [0] throws if the assembly has no informational
                // version attribute.
                return ((AssemblyInformationalVersionAttribute[]) Assembly.GetAssembly(typeof(Event<string>)).GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false))[0].InformationalVersion.Split('+')[0];
            }
        }

        [JsonProperty("event_timestamp_ms", Required = Required.DisallowNull)]
        public long EventTimestampMs { get; set; }

        [JsonProperty("application_name", Required = Required.DisallowNull)]
        public virtual string ApplicationName { get; set; }

        [JsonProperty("application_namespace", Required = Required.DisallowNull)]
        public virtual string ApplicationNamespace { get; set; }

        [JsonProperty("application_session_id", Required = Required.DisallowNull)]
        public string ApplicationSessionId { get; set; }

        [JsonProperty("application_version", Required = Required.DisallowNull)]
        public string ApplicationVersion { get; set; }

        [JsonProperty("application_uid", Required = Required.DisallowNull)]
        public string ApplicationUid { get; set; }

        [JsonProperty("device_uid", Required = Required.DisallowNull)]
        public string DeviceUid { get; set; }

        [JsonProperty("application_online", Required = Required.DisallowNull)]
        public bool ApplicationOnline { get; set; }

        [JsonProperty("data", Required = Required.DisallowNull)]
        public T Data { get; set; }

        /// <summary>
        /// With Required.DisallowNull, any of these keys may be absent from the input, but a key
        /// that is present with a null value makes deserialization throw.
        /// </summary>
        public static Event<T> FromJson(string json) => JsonConvert.DeserializeObject<Event<T>>(json, Converter.Settings);
    }

    public static class Serialize<T> where T : class
    {
        public static string ToJson(Event<T> self) => JsonConvert.SerializeObject(self, Converter.Settings);
    }

    internal static class Converter
    {
        /// <summary>
        /// Metadata keys such as $type are not acted on. Date-like strings stay plain strings.
        /// Dates written without an offset are treated as UTC.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            DateParseHandling = DateParseHandling.None,
            Converters =
            {
                new IsoDateTimeConverter { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal },
            },
        };
    }
}
