using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.Life.Charts.Helpers;
using SkiaSharp.Views.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Adds the chart's value range, copied once like From and To. Values map to y with MinValue
    /// at the bottom of DrawingRect and MaxValue at the top.
    /// </summary>
    public class ChartDrawingContext : DrawingContext, IChartDrawingContext
    {
        public ChartDrawingContext(IChart chart, ICanvasSynchronisationContext canvasSynchronisationContext, SKPaintSurfaceEventArgs e) : base(canvasSynchronisationContext, e)
        {
            MinValue = chart.MinValue;
            MaxValue = chart.MaxValue;
        }

        public double MinValue { get; }

        public double MaxValue { get; }

        public float MapValueToPosition(double value)
        {
            return (float)((1 - MathHelper.GetPercentage(MinValue, MaxValue, value)) * DrawingRect.Height);
        }

        /// <summary>
        /// As MapValueToPosition, but double.NaN for a value outside MinValue..MaxValue.
        /// </summary>
        public float MapValueToVisiblePosition(double value)
        {
            var percentage = MathHelper.GetPercentage(MinValue, MaxValue, value);
            if (percentage > 1 || percentage < 0)
                percentage = double.NaN;
            return (float)((1 - percentage) * DrawingRect.Height);
        }

        /// <summary>
        /// As MapValueToPosition, but a value outside the range is pinned to the nearest border.
        /// </summary>
        public float MapValueToCapPosition(double value)
        {
            var percentage = MathHelper.GetPercentage(MinValue, MaxValue, value);
            if (percentage > 1)
                percentage = 1;
            if (percentage < 0)
                percentage = 0;
            return (float)((1 - percentage) * DrawingRect.Height);
        }
    }
}
