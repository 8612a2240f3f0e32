/*
 * Renders each ventilation point as a vertical rounded bar over a dashed gray line along the top
 * edge. The bar's height is the point's value as a percentage of the drawing height. Every bar
 * gets a neutral rounded outline, then an inner fill inset by one unit. Good points get a solid
 * good colour; others get the warning colour with diagonal stripes clipped to the bar. Initialize
 * turns paths and areas off, so only points are drawn.
 */
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Chart;
using SkiaSharp;
using TeamReporter.App.Shared.Helpers;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts.Styles
{
    public class VentilationsChartStyle : XamlChartStyle
    {
        public VentilationsChartStyle()
        {
            Initialize();
        }

        private static readonly float[] DashesSet = { 5, 5 };

        private const float VentilationBarWidth = 40f;

        private const float StripeWidth = 9;

        private const float BarCornerRadius = 5;

        /// <summary>
        /// This is the dash phase and also the half-width of each bar, so bars are 40 units wide.
        /// </summary>
        private const float DashesInterval = 20f;

        private const float GrayDashedLineWidth = 4f;

        /// <summary>
        /// Draws the dashed reference line at y = 0 before the base rendering, so bars are painted
        /// over it.
        /// </summary>
        protected override void DefaultChartRenderer(IChartDrawingContext drawingContext)
        {
            using (var paint = new SKPaint
            {
                Color = SKColor.Parse(StyleHelper.GetColor("ColorGrayDashedLine").ToHex()),
                PathEffect = SKPathEffect.CreateDash(DashesSet, DashesInterval),
                Style = SKPaintStyle.Stroke,
                StrokeWidth = GrayDashedLineWidth
            })
            {
                var p0 = new SKPoint(drawingContext.DrawingRect.Left, 0);
                var p1 = new SKPoint(drawingContext.DrawingRect.Right, 0);
                drawingContext.Canvas.DrawLine(p0, p1, paint);
            }

            base.DefaultChartRenderer(drawingContext);
        }

        protected override void DefaultChartPointRenderer(IChartDrawingContext drawingContext, IChartPoint point)
        {
            // The cast throws InvalidCastException for any other point type, so every point handed
            // to this style must be a VentilationPointModel.
            var v = (VentilationPointModel)point;

            var x0 = drawingContext.MapValueToCapPosition(v.Position) - DashesInterval;
            var x1 = drawingContext.MapValueToCapPosition(v.Position) + DashesInterval;
            // The value is read as a percent of height, measured up from the bottom. With height
            // 300 and value 60, y0 = 300 - 180 = 120, so the bar spans y 120 to 300.
            var y0 = (float)(drawingContext.DrawingRect.Height - v.Value / 100 * drawingContext.DrawingRect.Height);
            var y1 = drawingContext.DrawingRect.Height;

            var roundedRect = new SKRoundRect(new SKRect(x0, y0, x1, y1), BarCornerRadius);

            using (var paint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = SKColor.Parse(StyleHelper.GetColor("ColorNeutral").ToHex())
            })
            {
                // This neutral shape shows as a one-unit border around the inset fill drawn next.
                drawingContext.Canvas.DrawRoundRect(roundedRect, paint);
            }

            if (v.IsGood)
            {
                using (var paint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorGood").ToHex())
                })
                {
                    var innerRect = new SKRoundRect(new SKRect(x0 + 1, y0 + 1, x1 - 1, y1 - 1), BarCornerRadius);
                    drawingContext.Canvas.DrawRoundRect(innerRect, paint);
                }
            }
            else
            {
                using (var fillingPaint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorWarning").ToHex())
                })
                using (var stripesPaint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorRectangleStripeOnChart").ToHex()),
                    StrokeWidth = StripeWidth
                })
                {
                    // The clip to the inner rounded rect makes the stripes follow the rounded
                    // corners. Restore drops it afterwards.
                    drawingContext.Canvas.Save();

                    var innerRect = new SKRoundRect(new SKRect(x0 + 1, y0 + 1, x1 - 1, y1 - 1), BarCornerRadius);
                    drawingContext.Canvas.ClipRoundRect(innerRect, SKClipOperation.Intersect, true);

                    drawingContext.Canvas.DrawRoundRect(innerRect, fillingPaint);

                    // Each stripe drops at 45 degrees from the right edge at y = d to the left
                    // edge at y = d + (x1 - x0). Starting 100 above y0 and stepping by 30 down to
                    // y1 fills the upper-left part of the bar with stripes that begin above it.
                    // Lines lying wholly outside the bar are cut off by the clip.
                    for (var d = y0 - 100; d < y1; d += 30)
                    {
                        drawingContext.Canvas.DrawLine(new SKPoint(x1, d), new SKPoint(x0, d + x1 - x0),
                            stripesPaint);
                    }

                    drawingContext.Canvas.Restore();
                }
            }
        }

        /// <summary>
        /// Enables point rendering only. Paths, path points, path lines and areas stay hidden, so
        /// DefaultChartPointRenderer draws the bars.
        /// </summary>
        private void Initialize()
        {
            IsPointsVisible = true;
            IsAreasVisible = false;
            IsPathVisible = false;
            IsPathPointsVisible = false;
            IsPathLineVisible = false;
        }
    }
}
