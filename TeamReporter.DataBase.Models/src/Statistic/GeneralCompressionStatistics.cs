/*
 * Holds session-wide compression counts: total compressions and cycles; the average, minimum and
 * maximum per cycle; inactivity periods; error-free compressions; and hands-on time. Hands-on time
 * is stored both as a value and as a percentage marked Range(0, 100). Every value is a nullable
 * int, so null stays distinct from zero.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Statistic
{
    public class GeneralCompressionStatistics : RangeValidator, IGeneralCompressionStatistics
    {
        [JsonProperty(nameof(TotalNumberOfCompressions))]
        public int? TotalNumberOfCompressions { get; set; }

        [JsonProperty(nameof(TotalNumberOfCompressionCycles))]
        public int? TotalNumberOfCompressionCycles { get; set; }


        /// <summary>
        /// Because this is an int, an average such as 29.5 compressions per cycle must be rounded
        /// or truncated before it is stored.
        /// </summary>
        [JsonProperty(nameof(AverageNumberOfCompressionsPerCycle))]
        public int? AverageNumberOfCompressionsPerCycle { get; set; }


        [JsonProperty(nameof(MinNumberOfCompressionsPerCycle))]
        public int? MinNumberOfCompressionsPerCycle { get; set; }


        [JsonProperty(nameof(MaxNumberOfCompressionsPerCycle))]
        public int? MaxNumberOfCompressionsPerCycle { get; set; }


        [JsonProperty(nameof(NumberOfCompressionInactivityPeriods))]
        public int? NumberOfCompressionInactivityPeriods { get; set; }


        [JsonProperty(nameof(NumberOfCompressionsWithNoErrors))]
        public int? NumberOfCompressionsWithNoErrors { get; set; }


        /// <summary>
        /// Only the percentage form of hands-on time carries a Range mark. This raw value has no
        /// bound set on it.
        /// </summary>
        [JsonProperty(nameof(HandsOnTime))]
        public int? HandsOnTime { get; set; }


        [JsonProperty(nameof(PercentHandsOnTime))]
        [Range(0, 100)]
        public int? PercentHandsOnTime { get; set; }
    }
}
