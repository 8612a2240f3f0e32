/*
 * Minimum accepted flow-time percentages for the three rescuer modes, plus four feedback timeouts
 * in seconds ranging from warning to high alert. Every key here uses NullValueHandling.Ignore, so
 * an unset value leaves its key out instead of writing null.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionInactivityGuideline
    {
        /// <summary>
        /// Percentages are held as int, so a fractional percentage cannot be represented.
        /// </summary>
        [JsonProperty("minimum_accepted_flow_time_percentage_for_single_rescuer", NullValueHandling = NullValueHandling.Ignore)]
        int? MinimumAcceptedFlowTimePercentageForSingleRescuerCpr { get; set; }

        [JsonProperty("minimum_accepted_flow_time_percentage_for_two_rescuer", NullValueHandling = NullValueHandling.Ignore)]
        int? MinimumAcceptedFlowTimePercentageForTwoRescuerCpr { get; set; }

        [JsonProperty("minimum_accepted_flow_time_percentage_for_compressions_only", NullValueHandling = NullValueHandling.Ignore)]
        int? MinimumAcceptedFlowTimePercentageForCompressionsOnly { get; set; }

        /// <summary>
        /// The warning key is spelled time_out, while the three alert keys use timeout; keys must
        /// match this text exactly to be read.
        /// </summary>
        [JsonProperty("warning_feedback_time_out_seconds", NullValueHandling = NullValueHandling.Ignore)]
        int? WarningFeedbackTimeoutInSeconds { get; set; }

        [JsonProperty("minor_alert_feedback_timeout_seconds", NullValueHandling = NullValueHandling.Ignore)]
        int? MinorAlertFeedbackTimeoutInSeconds { get; set; }

        [JsonProperty("moderate_alert_feedback_timeout_seconds", NullValueHandling = NullValueHandling.Ignore)]
        int? ModerateAlertFeedbackTimeoutInSeconds { get; set; }

        [JsonProperty("high_alert_feedback_timeout_seconds", NullValueHandling = NullValueHandling.Ignore)]
        int? HighAlertFeedbackTimeoutInSeconds { get; set; }
    }
}
