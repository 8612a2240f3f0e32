/*
 * Holds pause statistics as nullable doubles: the share and average time of other pauses, the
 * longest pause, and the share and average of ventilation and shock pauses.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    public interface IGeneralPauseStatistics
    {
        [JsonProperty(PropertyName = "percentage_of_other_pauses")]
        double? PercentOfOtherPauses { get; set; }

        [JsonProperty(PropertyName = "average_time_of_other_pauses")]
        double? AvgTimeOtherPausesSecs { get; set; }

        /// <summary>
        /// Only this property and the other-pause average name a unit, seconds. The ventilation and
        /// shock averages carry none in their names.
        /// </summary>
        [JsonProperty(PropertyName = "longest_pause_in_seconds")]
        double? LongestPauseInSeconds { get; set; }

        [JsonProperty(PropertyName = "percentage_ventilation_pauses")]
        double? PercentageVentilationPauses { get; set; }

        [JsonProperty(PropertyName = "average_ventilation_pauses")]
        double? AvgVentilationPauses { get; set; }

        /// <summary>
        /// Shock pauses list the average before the percentage, the reverse of ventilation pauses.
        /// </summary>
        [JsonProperty(PropertyName = "average_shock_pauses")]
        double? AvgShockPauses { get; set; }

        [JsonProperty(PropertyName = "percentage_shock_pauses")]
        double? PercentageShockPauses { get; set; }
    }
}
