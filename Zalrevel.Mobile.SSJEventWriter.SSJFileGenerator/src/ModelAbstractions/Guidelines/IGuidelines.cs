/*
 * Declares the guidelines section of the output JSON as one object holding twelve nested objects,
 * each typed by its own interface. Every property is an interface type, so every one carries a
 * JsonConverter attribute naming ConcreteConverter with the matching model class from
 * Models.Guidelines. Json.NET cannot construct an interface on its own when reading. Every
 * property also sets NullValueHandling.Ignore. A nested object left null is dropped from the
 * written JSON rather than written as null.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    /// <summary>
    /// The JSON keys are the strings in the JsonProperty attributes. Renaming a C# property leaves
    /// the file unchanged, while editing a string changes what readers must look for.
    /// </summary>
    public interface IGuidelines
    {
        /// <summary>
        /// The converter's type argument decides which class is built when reading. It must be a
        /// class that implements the property's interface, or the result cannot be assigned to the
        /// property.
        /// </summary>
        [JsonProperty(PropertyName = "compression_count_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionCountGuideline>))]
        ICompressionCountGuideline CompressionCountGuideline { get; set; }

        [JsonProperty(PropertyName = "compression_depth_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionDepthGuideline>))]
        ICompressionDepthGuideline CompressionDepthGuideline { get; set; }

        [JsonProperty(PropertyName = "compression_detection_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionDetectionGuideline>))]
        ICompressionDetectionGuideline CompressionDetectionGuideline { get; set; }

        [JsonProperty(PropertyName = "compression_inactivity_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionInactivityGuideline>))]
        ICompressionInactivityGuideline CompressionInactivityGuideline { get; set; }

        [JsonProperty(PropertyName = "compression_rate_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionRateGuideline>))]
        ICompressionRateGuideline CompressionRateGuideline { get; set; }

        [JsonProperty(PropertyName = "compression_release_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<CompressionReleaseGuideline>))]
        ICompressionReleaseGuideline CompressionReleaseGuideline { get; set; }

        /// <summary>
        /// The key is guideline_description in the singular, while the property and class use the
        /// plural GuidelinesDescription. Only the string reaches the file.
        /// </summary>
        [JsonProperty(PropertyName = "guideline_description", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<GuidelinesDescription>))]
        IGuidelinesDescription GuidelinesDescription { get; set; }

        /// <summary>
        /// The ventilation-related objects follow the compression ones. Their keys all start with
        /// pre_ventilation_ or ventilation_.
        /// </summary>
        [JsonProperty(PropertyName = "pre_ventilation_guideline", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<PreVentilationGuideline>))]
        IPreVentilationGuideline PreVentilationGuideline { get; set; }

        [JsonProperty(PropertyName = "ventilation_count_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<VentilationCountGuideline>))]
        IVentilationCountGuideline VentilationCountGuideline { get; set; }

        [JsonProperty(PropertyName = "ventilation_inflation_time_guideline", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<VentilationInflationTimeGuideline>))]
        IVentilationInflationTimeGuideline VentilationInflationTimeGuideline { get; set; }

        [JsonProperty(PropertyName = "ventilation_rate_guideline", NullValueHandling = NullValueHandling.Ignore)] 
        [JsonConverter(typeof(ConcreteConverter<VentilationRateGuideline>))]
        IVentilationRateGuideline VentilationRateGuideline { get; set; }

        [JsonProperty(PropertyName = "ventilation_volume_guideline", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(ConcreteConverter<VentilationVolumeGuideline>))]
        IVentilationVolumeGuideline VentilationVolumeGuideline { get; set; }
    }
}
