using Newtonsoft.Json;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// A general log line event. Nothing sends it yet, so it carries no fields.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GeneralLog
    {
    }
}
