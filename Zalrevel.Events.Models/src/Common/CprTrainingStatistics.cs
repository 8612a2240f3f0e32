/*
 * Groups one session's compression, ventilation and other statistics into three optional nested
 * JSON objects; a part that is null is left out.
 */
using Newtonsoft.Json;

namespace Zalrevel.Events.Models.Common
{
    /// <summary>
    /// The statistics of one CPR session, in three parts.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CprTrainingStatistics
    {
        /// <summary>
        /// Because the parts are nested, a value such as the average depth appears under
        /// compressions as average_depth_mm.
        /// </summary>
        [JsonProperty("compressions", Required = Required.Default)]
        public CprTrainingStatisticsCompressions Compressions { get; set; }

        [JsonProperty("ventilations", Required = Required.Default)]
        public CprTrainingStatisticsVentilations Ventilations { get; set; }

        [JsonProperty("others", Required = Required.Default)]
        public CprTrainingStatisticsOthers Others { get; set; }
    }
}
