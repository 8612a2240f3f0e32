/*
 * Data models for session statistics, each implementing its interface from
 * ModelAbstractions.Statistics. The compression depth, compression rate, general compression and
 * general pause models derive from RangeValidator, so when Validate runs, each property marked
 * [Range(0, 100)] that is out of range is set to null. The ventilation, HpCpr and pre-ventilation
 * models have no such check.
 */
namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics
{
    using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;
    using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Only the four percentages are range-checked; the average and standard deviation accept any
    /// value.
    /// </summary>
    public class CompressionDepthStatistics : RangeValidator, ICompressionDepthStatistics
    {
        public double? AverageCompressionDepth { get; set; }

        public double? StdDevCompressionDepth { get; set; }

        /// <summary>
        /// A null value passes Range, so an unset percentage stays null; a value of 105 fails and
        /// becomes null, while 0 and 100 are kept.
        /// </summary>
        [Range(0, 100)]
        public int? PctCompWithCompleteRelease { get; set; }

        [Range(0, 100)]
        public int? PctTooShallowDepth { get; set; }

        [Range(0, 100)]
        public int? PctTooDeepDepth { get; set; }

        [Range(0, 100)]
        public int? PctAdequateDepth { get; set; }
    }

    public class CompressionRateStatistics : RangeValidator, ICompressionRateStatistics
    {
        public double? AverageCompressionRate { get; set; }

        public double? StdDevCompressionRate { get; set; }

        [Range(0, 100)]
        public int? PctAdequateRate { get; set; }

        [Range(0, 100)]
        public int? PctCompressionsTooSlow { get; set; }

        [Range(0, 100)]
        public int? PctCompressionsTooFast { get; set; }
    }

    public class GeneralCompressionStatistics : RangeValidator, IGeneralCompressionStatistics
    {
        /// <summary>
        /// These counts carry no attributes, so Validate leaves them as they are, including
        /// negative values.
        /// </summary>
        public int? TotalNumberOfCompressions { get; set; }

        public int? TotalNumberOfCompressionCycles { get; set; }

        public int? AverageNumberOfCompressionsPerCycle { get; set; }

        public int? MinNumberOfCompressionsPerCycle { get; set; }

        public int? MaxNumberOfCompressionsPerCycle { get; set; }

        public int? NumberOfCompressionInactivityPeriods { get; set; }

        public int? NumberOfCompressionsWithNoErrors { get; set; }

        /// <summary>
        /// HandsOnTime is unchecked, while its percentage form below is held to 0 to 100.
        /// </summary>
        public int? HandsOnTime { get; set; }

        [Range(0, 100)]
        public int? PercentHandsOnTime { get; set; }
    }

    public class GeneralPauseStatistics : RangeValidator, IGeneralPauseStatistics
    {
        /// <summary>
        /// The pause percentages are doubles but use the same 0 to 100 bounds as the integer
        /// percentages elsewhere.
        /// </summary>
        [Range(0, 100)]
        public double? PercentOfOtherPauses { get; set; }

        public double? AvgTimeOtherPausesSecs { get; set; }

        public double? LongestPauseInSeconds { get; set; }

        [Range(0, 100)]
        public double? PercentageVentilationPauses { get; set; }

        public double? AvgVentilationPauses { get; set; }

        public double? AvgShockPauses { get; set; }

        [Range(0, 100)]
        public double? PercentageShockPauses { get; set; }
    }

    /// <summary>
    /// Does not derive from RangeValidator, so it cannot be passed to MapAndValidate.Validate and
    /// its values are never range-checked.
    /// </summary>
    public class GeneralVentilationStatistics : IGeneralVentilationStatistics
    {
        public int? NumberOfVentilations { get; set; }

        public int? TotalNumberOfVentilationCycles { get; set; }

        public int? AverageNumberOfVentilationsPerCycle { get; set; }

        public int? MinNumberOfVentilationsPerCycle { get; set; }

        public int? MaxNumberOfVentilationsPerCycle { get; set; }

        public int? AvgInflationTime { get; set; }
    }

    public class HpCprStatistics : IHpCprStatistics
    {
        public int? HpCprVentilationsPerMinute { get; set; }
    }

    public class PreVentilationsStatistics : IPreVentilationsStatistics
    {
        public int? PreVentilationStatistic { get; set; }
    }
}
