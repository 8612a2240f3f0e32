/*
 * Contract for a nullable hand-position percentage, serialized by Json.NET under the JSON key
 * named on the property.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    public interface IHandPositionStatistics
    {
        [JsonProperty(PropertyName = "percentage_of_compressions_with_correct_hand_position")]
        int? PercentCompressionsWithCorrectHandPosition { get; set; }
    }
}
