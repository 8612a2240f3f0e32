/*
 * A JSON model of a session's shock pauses and other pauses; every field is nullable and is left
 * out when null.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// Shock and other pause statistics of one session.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CprTrainingStatisticsOthers
    {
        [JsonProperty("average_shock_pauses", Required = Required.Default)]
        public double? AverageShockPauses { get; set; }

        /// <summary>
        /// This average is a long? and holds whole numbers only, while the shock average above is a
        /// double?.
        /// </summary>
        [JsonProperty("average_time_of_other_pauses", Required = Required.Default)]
        public long? AverageTimeOfOtherPauses { get; set; }

        /// <summary>
        /// Both percentages here are long?, whereas the percentages in the compression statistics
        /// are int?.
        /// </summary>
        [JsonProperty("percentage_shock_pauses", Required = Required.Default)]
        public long? PercentageShockPauses { get; set; }

        [JsonProperty("percentage_of_other_pauses", Required = Required.Default)]
        public long? PercentageOfOtherPauses { get; set; }
    }
}
