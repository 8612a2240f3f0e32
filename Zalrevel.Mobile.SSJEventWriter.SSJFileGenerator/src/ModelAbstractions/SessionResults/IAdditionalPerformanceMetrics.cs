/*
 * Pairs each timing metric, time to initial assessment and time to first shock, with a threshold
 * value. All four are whole numbers, and their keys end in _sec.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults
{
    public interface IAdditionalPerformanceMetrics
    {
        [JsonProperty(PropertyName = "time_to_initial_assessment_sec")]
        int? TimeToInitialAssessmentInSeconds { get; set; }

        [JsonProperty(PropertyName = "time_to_initial_assessment_threshold_sec")]
        int? TimeToInitialAssessmentThresholdInSeconds { get; set; }

        [JsonProperty(PropertyName = "time_to_first_shock_sec")]
        int? TimeToFirstShockInSeconds { get; set; }

        /// <summary>
        /// This property name leaves out the word To, but its key is
        /// time_to_first_shock_threshold_sec.
        /// </summary>
        [JsonProperty(PropertyName = "time_to_first_shock_threshold_sec")]
        int? TimeFirstShockThresholdInSeconds { get; set; }
    }
}
