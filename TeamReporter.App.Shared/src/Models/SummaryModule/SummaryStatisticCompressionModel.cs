/*
 * Compression statistics with derived flags for where the mean depth falls relative to
 * CompressionLimits. The flags decide between three displays: above the upper limit, within the
 * limits, or a separate mean-depth bar.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace TeamReporter.App.Shared.Models.SummaryModule
{
    public class SummaryStatisticCompressionModel
    {
        public int CompressionGoodReleasePercent { get; set; }

        public int CompressionGoodDepthPercent { get; set; }

        public int CompressionMeanDepth { get; set; }

        public int HandPositionGoodPercent { get; set; }

        public Limits CompressionLimits { get; set; } = new Limits();

        public Limits CompressionRateLimits { get; set; } = new Limits();

        public int CompressionRate { get; set; }

        public byte CompressionRateToFastPercent { get; set; }

        public byte CompressionRateToSlowPercent { get; set; }

        public byte CompressionWithCompleteReleasePercent { get; set; }

        public byte CompressionToDeepPercent { get; set; }

        public byte CompressionToShallowPercent { get; set; }

        public double CompressionDecompressionRatio { get; set; }

        /// <summary>
        /// With IsTooDeepCompressionsEnabled set, a deep mean is never flagged as too high.
        /// </summary>
        public bool MeanDepthHigherThanUpperLimit => CompressionLimits != null && CompressionLimits.UpperLimit < CompressionMeanDepth  && !IsTooDeepCompressionsEnabled;

        /// <summary>
        /// With too-deep enabled, any mean at or above the lower limit counts as between. Example:
        /// limits 50 to 60 and a mean of 65 give false here when the option is off.
        /// </summary>
        public bool MeanDepthBetweenLowerAndUpperLimits
        {
            get
            {
                if (CompressionLimits != null &&
                    (CompressionLimits.UpperLimit >= CompressionMeanDepth || IsTooDeepCompressionsEnabled))
                {
                    return CompressionLimits.LowerLimit <= CompressionMeanDepth;
                }

                return false;
            }
        }

        /// <summary>
        /// Shown only when neither flag holds, so only for a mean below the lower limit.
        /// CompressionLimits is read without a null check here, so it must be set. Example: lower
        /// 50 and mean 45 show the bar only if 45 exceeds MinimumValueForGoodRelease.
        /// </summary>
        public bool ShowMeanDepthBar => !MeanDepthHigherThanUpperLimit && !MeanDepthBetweenLowerAndUpperLimits &&
                                        CompressionMeanDepth > CompressionLimits.MinimumValueForGoodRelease;

        public bool IsTooDeepCompressionsEnabled { get; set; }
    }
}
