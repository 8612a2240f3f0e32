/*
 * Gathers the optional parts an event can carry into one object that Newtonsoft.Json maps to and
 * from JSON under fixed snake_case keys. Every property is set up the same way, so an event with
 * only ManikinConnection set serializes to {"manikin_connection": {...}} and an empty Data to {}.
 * When reading, a key the JSON lacks leaves its property null.
 */
using Newtonsoft.Json;

namespace JsonEvents.CPREvents.DataModel
{
    /// <summary>
    /// Payload of an Event: each event fills the parts it carries, and parts left null are not
    /// written.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// The key on the wire is this string, not the property name. Renaming the property leaves
        /// the JSON unchanged, while changing the string makes earlier payloads and their readers
        /// disagree.
        /// </summary>
        [JsonProperty("manikin_info", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinInfo ManikinInfo { get; set; }

        [JsonProperty("manikin_connection", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinConnection ManikinConnection { get; set; }

        [JsonProperty("manikin_disconnection", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinDisconnection ManikinDisconnection { get; set; }

        [JsonProperty("manikin_firmware_data", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinFirmwareData ManikinFirmwareData { get; set; }

        [JsonProperty("manikin_calibration_data", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinCalibrationData ManikinCalibrationData { get; set; }

        /// <summary>
        /// The key writes lifetime as one word although the property name splits it; the attribute
        /// is what lets them differ.
        /// </summary>
        [JsonProperty("manikin_lifetime_data", NullValueHandling = NullValueHandling.Ignore)]
        public ManikinLifeTimeData ManikinLifeTimeData { get; set; }

        [JsonProperty("training_session_info", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSessionInfo TrainingSessionInfo { get; set; }

        [JsonProperty("training_session_configuration", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSessionConfiguration TrainingSessionConfiguration { get; set; }

        [JsonProperty("training_session_settings", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSessionSettings TrainingSessionSettings { get; set; }

        [JsonProperty("training_session_guidelines", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSessionGuidelines TrainingSessionGuidelines { get; set; }

        [JsonProperty("training_session_score_data", NullValueHandling = NullValueHandling.Ignore)]
        public TrainingSessionScoreData TrainingSessionScoreData { get; set; }

        [JsonProperty("user_interaction_data", NullValueHandling = NullValueHandling.Ignore)]
        public UserInteractionData UserInteractionData { get; set; }

        [JsonProperty("logging_data", NullValueHandling = NullValueHandling.Ignore)]
        public LoggingData LoggingData { get; set; }

        [JsonProperty("error_info", NullValueHandling = NullValueHandling.Ignore)]
        public ErrorInfo ErrorInfo { get; set; }

        /// <summary>
        /// Locale is the one part whose key is a single word rather than a snake_case compound.
        /// </summary>
        [JsonProperty("locale", NullValueHandling = NullValueHandling.Ignore)]
        public Locale Locale { get; set; }
    }
}
