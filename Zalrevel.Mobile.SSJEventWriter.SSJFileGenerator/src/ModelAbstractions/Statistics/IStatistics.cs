/*
 * Defines the JSON shape of a session's statistics. IStatistics holds one optional section per
 * topic (ventilation, compression, pauses, hand position and extra performance metrics), each
 * under its own snake_case key. Every section property pairs its interface with a concrete model
 * class through a converter attribute, and a null section is left out of the output. The two
 * ventilation interfaces declared here list the fields of their sections.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.SessionResults;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    /// <summary>
    /// A statistics block can carry any subset of sections. Because every section sets
    /// NullValueHandling.Ignore, a section that holds null is omitted from the JSON rather than
    /// written as null.
    /// </summary>
    public interface IStatistics
    {
        /// <summary>
        /// The type argument of ConcreteConverter names the class that backs the interface on this
        /// property. The same pairing repeats for every section below, so a new section would
        /// follow the same pattern of interface plus matching concrete class.
        /// </summary>
        [JsonProperty("pre_ventilation_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<PreVentilationsStatistics>))]
        IPreVentilationsStatistics PreVentilationStatistics { get; set; }
        
        [JsonProperty("compression_depth_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionDepthStatistics>))]
        ICompressionDepthStatistics CompressionDepthStatistics { get; set; }

        [JsonProperty("compression_rate_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionRateStatistics>))]
        ICompressionRateStatistics CompressionRateStatistics { get; set; }

        [JsonProperty("general_compression_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<GeneralCompressionStatistics>))]
        IGeneralCompressionStatistics GeneralCompressionStatistics { get; set; }

        [JsonProperty("general_ventilation_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<GeneralVentilationStatistics>))]
        IGeneralVentilationStatistics GeneralVentilationStatistics { get; set; }

        [JsonProperty("ventilation_volume_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<VentilationVolumeStatistics>))]
        IVentilationVolumeStatistics VentilationVolumeStatistics { get; set; }

        [JsonProperty("ventilation_rate_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<VentilationRateStatistics>))]
        IVentilationRateStatistics VentilationRateStatistics { get; set; }

        [JsonProperty("hp_cpr_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<HpCprStatistics>))]
        IHpCprStatistics HpCprStatistics { get; set; }

        [JsonProperty("general_pause_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<GeneralPauseStatistics>))]
        IGeneralPauseStatistics GeneralPauseStatistics { get; set; }

        [JsonProperty("hand_position_statistics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<HandPositionStatistics>))]
        IHandPositionStatistics HandPositionStatistics { get; set; }

        /// <summary>
        /// Unlike the other sections, both the interface and its concrete class come from the
        /// SessionResults namespaces. The concrete type is written with a partial namespace
        /// qualifier.
        /// </summary>
        [JsonProperty("additional_session_performance_metrics", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<Models.SessionResults.AdditionalPerformanceMetrics>))]
        IAdditionalPerformanceMetrics AdditionalPerformanceMetrics { get; set; }
    }
    
    /// <summary>
    /// Unlike the section properties above, these fields set no NullValueHandling, so a null value
    /// follows the serializer's default handling instead of being dropped by the attribute.
    /// </summary>
    public interface IVentilationRateStatistics
    {
        [JsonProperty("average_ventilation_rate")]
        int? AvgVentilationRate { get; set; }

        /// <summary>
        /// The standard deviation is a double, while the average and the percentages are whole
        /// numbers.
        /// </summary>
        [JsonProperty("ventilation_rate_std_deviation")]
        double? StdDevVentilationRate { get; set; }

        [JsonProperty("percentage_of_ventilations_with_correct_rate")]
        int? PctVentilationAdequateRate { get; set; }

        [JsonProperty("percentage_of_ventilations_with_slow_rate")]
        int? PctVentilationTooSlow { get; set; }

        [JsonProperty("percentage_of_ventilations_with_too_fast_rate")]
        int? PctVentilationTooFast { get; set; }
    }
    
    public interface IVentilationVolumeStatistics
    {
        [JsonProperty("ventilations_average_volume")]
        int? AvgVentilationVolume { get; set; }

        [JsonProperty("ventilation_volume_std_deviation")]
        double? StdDevVentilationVolume { get; set; }

        /// <summary>
        /// Percentages here are integers, so a value such as 33.3 cannot be stored without
        /// rounding. The count properties below hold the matching number of ventilations in each
        /// band.
        /// </summary>
        [JsonProperty("percentage_ventilations_with_good_volume")]
        int? PctVentilationAdequateVolume { get; set; }

        [JsonProperty("percentage_ventilations_with_shallow_volume")]
        int? PctVentilationShallowVolume { get; set; }

        [JsonProperty("percentage_ventilations_with_too_much_volume")]
        int? PctVentilationExcessiveVolume { get; set; }
        
        [JsonProperty("ventilations_with_good_volume")]
        int? VentilationAdequateVolume { get; set; }

        [JsonProperty("ventilations_with_shallow_volume")]
        int? VentilationShallowVolume { get; set; }

        [JsonProperty("ventilations_with_too_much_volume")]
        int? VentilationExcessiveVolume { get; set; }
    }
}
