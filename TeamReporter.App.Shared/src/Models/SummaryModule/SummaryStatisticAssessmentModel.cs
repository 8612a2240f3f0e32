/*
 * Assessment timing results with threshold flags computed on each read.
 */
namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryStatisticAssessmentModel
    {
        #region Public Properties

        /// <summary>
        /// 10 counts as good and 11 does not.
        /// </summary>
        public bool IsGoodAssessment => TimeToFirstEvent <= 10;

        public long TimeToFirstEvent { get; set; }

        /// <summary>
        /// False whenever HasShockData is false, whatever TimeToFirstShock holds; with data, 89 is
        /// good and 90 is not.
        /// </summary>
        public bool IsGoodTimeToFirstShock => HasShockData && TimeToFirstShock < 90;

        public long TimeToFirstShock { get; set; }

        public bool HasShockData { get; set; }

        public bool HasAedOrShockLink { get; set; }

        #endregion
    }
}
