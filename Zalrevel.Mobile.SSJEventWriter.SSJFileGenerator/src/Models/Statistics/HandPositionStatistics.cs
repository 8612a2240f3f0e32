/*
 * Implements the hand-position statistic on a RangeValidator base; the Range attribute marks 0 to
 * 100 as the allowed percentage.
 */
using System.ComponentModel.DataAnnotations;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Statistics;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Statistics
{
    public class HandPositionStatistics : RangeValidator, IHandPositionStatistics
    {
        [Range(0, 100)]
        public int? PercentCompressionsWithCorrectHandPosition { get; set; }
    }
}
