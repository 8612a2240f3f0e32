/*
 * A JSON model of a session's ventilation statistics: counts, volume shares in percent, the
 * average volume in millilitres and pause figures. Each nullable field is left out when null.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// Ventilation statistics of one session.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CprTrainingStatisticsVentilations
    {
        [JsonProperty("ventilation_count", Required = Required.Default)]
        public int? VentilationCount { get; set; }

        /// <summary>
        /// This average per cycle is an int?, so it holds a whole count and cannot store a
        /// fractional value.
        /// </summary>
        [JsonProperty("average_ventilations_per_cycle_count", Required = Required.Default)]
        public int? AverageVentilationsPerCycleCount { get; set; }

        /// <summary>
        /// A long?, like the pause percentages in the others part, while the volume percentages
        /// below are int?.
        /// </summary>
        [JsonProperty("percentage_ventilation_pauses", Required = Required.Default)]
        public long? PercentageVentilationPauses { get; set; }

        [JsonProperty("adequate_volume_percentage", Required = Required.Default)]
        public int? AdequateVolumePercentage { get; set; }

        [JsonProperty("too_high_volume_percentage", Required = Required.Default)]
        public int? TooHighVolumePercentage { get; set; }

        [JsonProperty("too_low_volume_percentage", Required = Required.Default)]
        public int? TooLowVolumePercentage { get; set; }

        [JsonProperty("average_volume_ml", Required = Required.Default)]
        public int? AverageVolumeMl { get; set; }

        /// <summary>
        /// The fractional pause average is a double?, unlike the whole-number fields above it.
        /// </summary>
        [JsonProperty("average_ventilation_pauses", Required = Required.Default)]
        public double? AverageVentilationPauses { get; set; }
    }
}
