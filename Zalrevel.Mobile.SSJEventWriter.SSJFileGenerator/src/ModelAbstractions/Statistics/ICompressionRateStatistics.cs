/*
 * Holds the compression rate figures: the mean and standard deviation as doubles, plus integer
 * percentages of compressions at adequate, too-slow and too-fast rates.
 */
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics
{
    [JsonObject(MemberSerialization.OptIn)]
    public interface ICompressionRateStatistics
    {
        [JsonProperty(PropertyName = "average_compression_rate")]
        double? AverageCompressionRate { get; set; }

        /// <summary>
        /// This standard deviation key ends in std_devn, while the depth statistics use
        /// compression_depth_std_dev. The two are separate strings.
        /// </summary>
        [JsonProperty(PropertyName = "compression_rate_std_devn")]
        double? StdDevCompressionRate { get; set; }

        [JsonProperty(PropertyName = "percentage_of_compressions_with_adequate_rate")]
        int? PctAdequateRate { get; set; }

        [JsonProperty(PropertyName = "percentage_of_compressions_with_too_slow_rate")]
        int? PctCompressionsTooSlow { get; set; }

        [JsonProperty(PropertyName = "percentage_of_compressions_with_too_fast_rate")]
        int? PctCompressionsTooFast { get; set; }
    }
}
