/*
 * Describes a connected manikin. Uid is the only optional field; every other string must not be
 * null when present. TimeToConnectMs is an int count of milliseconds. It is always written because
 * an int cannot be null, and it defaults to 0.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Manikin
    {
        [JsonProperty("time_to_connect_ms", Required = Required.DisallowNull)]
        public int TimeToConnectMs { get; set; }

        [JsonProperty("connection_type", Required = Required.DisallowNull)]
        public string ConnectionType { get; set; }

        [JsonProperty("main_application_version", Required = Required.DisallowNull)]
        public string MainApplicationVersion { get; set; }

        [JsonProperty("name", Required = Required.DisallowNull)]
        public string Name { get; set; }

        [JsonProperty("serial_number", Required = Required.DisallowNull)]
        public string SerialNumber { get; set; }

        [JsonProperty("type", Required = Required.DisallowNull)]
        public string Type { get; set; }

        [JsonProperty("uid", Required = Required.Default)]
        public string Uid { get; set; }

        [JsonProperty("host_address", Required = Required.DisallowNull)]
        public string HostAddress { get; set; }
    }
}
