/*
 * Describes the guideline set: its number, whether it is user defined, its year, organization,
 * region and patient age type, and the day, month and year it was changed.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines
{
    /// <summary>
    /// With OptIn, only members tagged with JsonProperty are serialized. None of these members set
    /// NullValueHandling, so unset values follow the serializer's setting, which by default writes
    /// null.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public interface IGuidelinesDescription
    {
        [JsonProperty(PropertyName = "number")]
        int? Number { get; set; }

        [JsonProperty(PropertyName = "is_user_defined")]
        bool? IsUserDefined { get; set; }

        [JsonProperty(PropertyName = "year")]
        int? Year { get; set; }

        [JsonProperty(PropertyName = "organization")] 
        string Organization { get; set; }

        [JsonProperty(PropertyName = "geographic_region")]
        string GeographicRegion { get; set; }

        [JsonProperty(PropertyName = "patient_age_type")]
        string PatientAgeType { get; set; }

        /// <summary>
        /// The change date is split into three separate integers rather than one date value, so
        /// each part can be null on its own.
        /// </summary>
        [JsonProperty(PropertyName = "modified_day")]
        int? ModifiedDay { get; set; }

        [JsonProperty(PropertyName = "modified_month")]
        int? ModifiedMonth { get; set; }

        [JsonProperty(PropertyName = "modified_year")]
        int? ModifiedYear { get; set; }
    }
}
