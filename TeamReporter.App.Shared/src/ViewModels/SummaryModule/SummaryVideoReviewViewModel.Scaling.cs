namespace TeamReporter.App.Shared.ViewModels.SummaryModule
{
    public partial class SummaryVideoReviewViewModel
    {
        /// <summary>
        /// Maps a depth in mm to the 0..100 chart value through the three bands set up in
        /// CalculateCompressionsChartTrendingValues: below the lower limit, inside the limits and
        /// above the upper limit, each with its own scale.
        /// </summary>
        private double GetCompressionsChartScaledValue(double depth)
        {
            return GetScaledValue(depth, CompressionLowerLimit, CompressionUpperLimit,
                CompressionsChartBelowMaskTrendingValue, CompressionsChartInsideMaskTrendingValue, CompressionsChartAboveMaskTrendingValue,
                CompressionsChartLowerMaskYValue, CompressionsChartUpperMaskYValue);
        }

        private double GetRateChartScaledValue(double rate)
        {
            return GetScaledValue(rate, RateLimitLowerValue, RateLimitUpperValue,
                RateChartBelowMaskTrendingValue, RateChartInsideMaskTrendingValue, RateChartAboveMaskTrendingValue,
                RateChartLowerMaskYValue, RateChartUpperMaskYValue);
        }

        private double GetVentilationsChartScaledValue(double volume)
        {
            return GetScaledValue(volume, VentilationLowerLimit, VentilationUpperLimit,
                VentilationsChartBelowMaskTrendingValue, VentilationsChartInsideMaskTrendingValue, VentilationsChartAboveMaskTrendingValue,
                VentilationsChartLowerMaskYValue, VentilationsChartUpperMaskYValue);
        }

        /// <summary>
        /// A value on a limit maps to that mask edge; for example a rate of 100 with the limits
        /// 100..120 gives the lower mask edge, 30.
        /// </summary>
        private static double GetScaledValue(double value, double lowerLimit, double upperLimit,
            double belowTrending, double insideTrending, double aboveTrending,
            double lowerMaskYValue, double upperMaskYValue)
        {
            if (value <= lowerLimit)
            {
                return value * belowTrending;
            }

            if (value <= upperLimit)
            {
                return lowerMaskYValue + (value - lowerLimit) * insideTrending;
            }

            return upperMaskYValue + (value - upperLimit) * aboveTrending;
        }
    }
}
