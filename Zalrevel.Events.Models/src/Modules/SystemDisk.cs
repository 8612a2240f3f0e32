using Newtonsoft.Json;
using Zalrevel.Events.Models.Base;

namespace Zalrevel.Events.Models.Modules
{
    /// <summary>
    /// Lifetime event of the system disk module, with the shared module fields.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SystemDisk : ModuleLifetime
    {
    }
}
