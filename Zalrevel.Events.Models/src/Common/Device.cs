/*
 * Describes the host device. Type, manufacturer, model, OS, OS version and locale must not be null
 * when present. Serial number, architecture, screen size, location, city and country are optional
 * and are dropped from the output when null.
 */
using System;
using Zalrevel.Events.Models.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Device
    {
        /// <summary>
        /// DeviceType's own converter writes this as a snake_case string, so SimPad becomes
        /// "sim_pad" and TabletApp becomes "tablet_app".
        /// </summary>
        [JsonProperty("type", Required = Required.DisallowNull)]
        public DeviceType Type { get; set; }

        [JsonProperty("serial_number", Required = Required.Default)]
        public string SerialNumber { get; set; }

        [JsonProperty("architecture", Required = Required.Default)]
        public string Architecture { get; set; }

        [JsonProperty("manufacturer", Required = Required.DisallowNull)]
        public string Manufacturer { get; set; }

        [JsonProperty("model", Required = Required.DisallowNull)]
        public string Model { get; set; }

        [JsonProperty("os", Required = Required.DisallowNull)]
        public string Os { get; set; }

        [JsonProperty("os_version", Required = Required.DisallowNull)]
        public string OsVersion { get; set; }

        /// <summary>
        /// The nested objects ScreenSize and GeographicLocation are optional, but each enforces its
        /// own required fields once it is present.
        /// </summary>
        [JsonProperty("screen_size", Required = Required.Default)]
        public ScreenSize ScreenSize { get; set; }

        [JsonProperty("locale", Required = Required.DisallowNull)]
        public string Locale { get; set; }

        [JsonProperty("geographic_location", Required = Required.Default)]
        public GeographicLocation GeographicLocation { get; set; }

        [JsonProperty("city", Required = Required.Default)]
        public string City { get; set; }

        [JsonProperty("country", Required = Required.Default)]
        public string Country { get; set; }
    }
}
