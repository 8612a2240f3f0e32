using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent once when the app opens: the app and the device it runs on.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationSessionStart
    {
        [JsonProperty("application", Required = Required.DisallowNull)]
        public Application Application { get; set; }

        [JsonProperty("device", Required = Required.DisallowNull)]
        public Device Device { get; set; }
    }
}
