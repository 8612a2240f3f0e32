using Newtonsoft.Json;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// Sent when the app session ends. Nothing sends it yet, so it carries no fields.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ApplicationSessionEnd
    {
    }
}
