/*
 * Payload for interaction events; the page context is always written, while the element name and
 * the nested TransitionData are omitted when null.
 */
using JsonEvents.CPREvents.Enums;
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel
{
    public class UserInteractionData
    {
        [JsonProperty("page_context")]
        public string PageContext { get; set; }

        [JsonProperty("page_element_name", NullValueHandling = NullValueHandling.Ignore)]
        public string PageElementName { get; set; }

        /// <summary>
        /// The key reads transaction_data, although the type is TransitionData.
        /// </summary>
        [JsonProperty("transaction_data", NullValueHandling = NullValueHandling.Ignore)]
        public TransitionData TransitionData { get; set; } 
    }
}
