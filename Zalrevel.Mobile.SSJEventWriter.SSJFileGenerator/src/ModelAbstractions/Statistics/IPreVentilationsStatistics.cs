/*
 * Holds a single nullable int, pre_ventilation_statistic, which is left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    public interface IPreVentilationsStatistics
    {
        [JsonProperty(PropertyName = "pre_ventilation_statistic", NullValueHandling = NullValueHandling.Ignore)]
        int? PreVentilationStatistic { get; set; }
    }
}
