/*
 * Paints a time axis on a Skia canvas. On each paint it builds a drawing context and lets the data
 * keep only the points and areas in view. It then hands the areas, the axis itself and the points,
 * in that order, to the current style's renderers. The defaults give empty data and a style with
 * no renderers, so a bare axis paints nothing.
 */
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    public class Axis : Canvas, IAxis
    {
        public Axis()
        {
            AxisData = new AxisData();
            AxisStyle = new EmptyAxisStyle();

            // Gives a strip 30 units tall that stretches across the full width of its parent.
            HeightRequest = 30;
            HorizontalOptions = LayoutOptions.Fill;
        }


        public static readonly BindableProperty AxisDataProperty = BindableProperty.Create(
            nameof(AxisData), typeof(IAxisData), typeof(Axis));

        public IAxisData AxisData
        {
            get => this.GetValue<IAxisData>(AxisDataProperty);
            set => SetValue(AxisDataProperty, value);
        }


        public static readonly BindableProperty AxisStyleProperty = BindableProperty.Create(
            nameof(AxisStyle), typeof(IAxisStyle), typeof(Axis));

        public IAxisStyle AxisStyle
        {
            get => this.GetValue<IAxisStyle>(AxisStyleProperty);
            set => SetValue(AxisStyleProperty, value);
        }

        protected sealed override void OnPaint(SKPaintSurfaceEventArgs e)
        {
            var drawingContext = new AxisDrawingContext(this, CanvasSynchronisationContext, e);
            // This must run before the loops below, because VisiblePoints and VisibleAreas are
            // only refreshed by this call. A null AxisData skips it and falls back to empty lists.
            AxisData?.SetVisibleContext(drawingContext);

            // Areas are drawn first, so the axis line and then the points are painted over them.
            foreach (var areaSystem in AxisData?.VisibleAreas ?? new System.Collections.Generic.List<IAxisArea>())
            {
                AxisStyle.AxisAreaRenderer?.Invoke(drawingContext, areaSystem);
            }

            AxisStyle.AxisRenderer?.Invoke(drawingContext);

            foreach (var areaSystem in AxisData?.VisiblePoints ?? new System.Collections.Generic.List<IAxisPoint>())
            {
                AxisStyle.AxisPointRenderer?.Invoke(drawingContext, areaSystem);
            }
        }
    }
}
