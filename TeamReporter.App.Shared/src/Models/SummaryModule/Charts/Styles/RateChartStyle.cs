/*
 * Draws a rate line chart with a dashed gray line across the top edge. The curve is solid in the
 * good colour inside a horizontal band and dashed in the warning colour outside it. The band
 * limits are two bindable percentages of the drawing height. DefaultChartPathRenderer draws the
 * same path twice under complementary clips. Before each base call it sets the inherited
 * PathLineEffect and PathLineColor, which therefore stay in the dashed warning state after every
 * render.
 */
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Chart;
using SkiaSharp;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts.Styles
{
    public class RateChartStyle : XamlChartStyle
    {
        /// <summary>
        /// Upper edge of the band, as a percentage of the drawing height measured from the bottom.
        /// It binds two-way by default.
        /// </summary>
        public static readonly BindableProperty UpperMaskYValueProperty = BindableProperty.Create(
            propertyName: nameof(UpperMaskYValue),
            returnType: typeof(double),
            declaringType: typeof(RateChartStyle),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        public double UpperMaskYValue
        {
            get => (double)GetValue(UpperMaskYValueProperty);
            set
            {
                // An equal value returns early, so no change notification is raised.
                if (UpperMaskYValue == value)
                {
                    return;
                }

                SetValue(UpperMaskYValueProperty, value);

                OnPropertyChanged(nameof(UpperMaskYValue));
            }
        }

        /// <summary>
        /// Lower edge of the band, on the same percentage scale as UpperMaskYValue.
        /// </summary>
        public static readonly BindableProperty LowerMaskYValueProperty = BindableProperty.Create(
            propertyName: nameof(LowerMaskYValue),
            returnType: typeof(double),
            declaringType: typeof(RateChartStyle),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        public double LowerMaskYValue
        {
            get => (double)GetValue(LowerMaskYValueProperty);
            set
            {
                if (LowerMaskYValue == value)
                {
                    return;
                }

                SetValue(LowerMaskYValueProperty, value);

                OnPropertyChanged(nameof(LowerMaskYValue));
            }
        }

        /// <summary>
        /// Dash pattern of 5 units on and 5 off.
        /// </summary>
        private static readonly float[] DashesSet = { 5, 5 };

        /// <summary>
        /// Passed as the phase argument of SKPathEffect.CreateDash.
        /// </summary>
        private const float DashesInterval = 20f;

        private const float GrayDashedLineWidth = 4f;

        public RateChartStyle()
        {
            Initialize();
        }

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
                // y = 0 is the top of the drawing. In the mask calculation below it is where 100
                // percent lands.
                var p0 = new SKPoint(drawingContext.DrawingRect.Left, 0);
                var p1 = new SKPoint(drawingContext.DrawingRect.Right, 0);
                drawingContext.Canvas.DrawLine(p0, p1, paint);
            }

            base.DefaultChartRenderer(drawingContext);
        }

        protected override void DefaultChartPathRenderer(IChartDrawingContext drawingContext, IChartPath path)
        {
            var renderingHeight = drawingContext.DrawingRect.Height;

            // Percentages become canvas y, with 0 at the top. With height 400, an upper value of
            // 80 gives 400 - 320 = 80 and a lower value of 20 gives 320, so the band spans y 80 to
            // 320.
            var upperMaskY = renderingHeight - (renderingHeight * UpperMaskYValue / 100);
            var lowerMaskY = renderingHeight - (renderingHeight * LowerMaskYValue / 100);

            var rect = new SKRect(0, (float)upperMaskY, drawingContext.DrawingRect.Width, (float)lowerMaskY);

            drawingContext.Canvas.Save();

            // First pass: a solid line in the good colour, clipped to the inside of the band.
            PathLineEffect = null;
            drawingContext.Canvas.ClipRect(rect, SKClipOperation.Intersect, true);
            PathLineColor = StyleHelper.GetColor("ColorGood");

            base.DefaultChartPathRenderer(drawingContext, path);
            drawingContext.Canvas.Restore();
            // Second pass: the same path, clipped to everything outside the band. Each Save is
            // matched by a Restore so the two clips do not combine or leak into later drawing.
            drawingContext.Canvas.Save();
            drawingContext.Canvas.ClipRect(rect, SKClipOperation.Difference, true);
            PathLineEffect = SKPathEffect.CreateDash(DashesSet, DashesInterval);
            PathLineColor = StyleHelper.GetColor("ColorWarning");

            base.DefaultChartPathRenderer(drawingContext, path);
            drawingContext.Canvas.Restore();
        }

        private void Initialize()
        {
            IsPointsVisible = false;
            IsAreasVisible = false;
            IsPathVisible = true;
            IsPathPointsVisible = false;
            IsPathLineVisible = true;
        }
    }
}
