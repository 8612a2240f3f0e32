using Newtonsoft.Json;
using Zalrevel.Events.Models.Common;

namespace Zalrevel.Events.Models
{
    /// <summary>
    /// One user action on a page element.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UserInteraction
    {
        [JsonProperty("page_context", Required = Required.DisallowNull)]
        public string PageContext { get; set; }

        /// <summary>
        /// The element name may be null, and is then left out of the JSON. Page context and
        /// transition data reject an explicit null.
        /// </summary>
        [JsonProperty("page_element_name", Required = Required.Default)]
        public string PageElementName { get; set; }

        [JsonProperty("transition_data", Required = Required.DisallowNull)]
        public UserInteractionTransitionData TransitionData { get; set; }
    }
}
