using Newtonsoft.Json;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// The app itself as reported when a session of the app starts.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Application
    {
        [JsonProperty("locale", Required = Required.DisallowNull)]
        public string Locale { get; set; }
    }
}
