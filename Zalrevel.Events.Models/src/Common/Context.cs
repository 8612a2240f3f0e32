/*
 * A JSON model of the ids that tie an event to its user, organisation, manikin, scenario and
 * session. Every id is optional: Required.Default lets a value be missing or null, and the null
 * handling leaves null ids out. So a context with only TrainingSessionId set serialises with just
 * the training_session_id key.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// Who and what an event belongs to: user, organisation, manikin, scenario and session ids.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Context
    {
        [JsonProperty("simcapture_user_id", Required = Required.Default)]
        public string SimcaptureUserId { get; set; }

        [JsonProperty("simcapture_organisation_id", Required = Required.Default)]
        public string SimcaptureOrganisationId { get; set; }

        /// <summary>
        /// In this second pair of ids the organisation comes before the user, which reverses the
        /// order of the first pair.
        /// </summary>
        [JsonProperty("zalrevel_connect_organisation_id", Required = Required.Default)]
        public string ZalrevelConnectOrganisationId { get; set; }

        [JsonProperty("zalrevel_connect_user_id", Required = Required.Default)]
        public string ZalrevelConnectUserId { get; set; }

        [JsonProperty("manikin_connect_id", Required = Required.Default)]
        public string ManikinConnectId { get; set; }

        [JsonProperty("training_scenario_id", Required = Required.Default)]
        public string TrainingScenarioId { get; set; }

        [JsonProperty("training_session_id", Required = Required.Default)]
        public string TrainingSessionId { get; set; }
    }
}
