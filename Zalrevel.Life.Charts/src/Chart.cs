/*
 * Draws a chart from a data object and a style object. Each paint first lets the data work out
 * what is visible for the current drawing context, then passes the whole chart and each visible
 * area, path and point to the matching renderer delegate from the style. Renderers are optional,
 * and a missing one just skips that layer. MinValue and MaxValue are bindable doubles whose
 * defaults come from static, settable fallbacks.
 */
using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.Life.Charts.Helpers;
using Zalrevel.Life.Charts.Helpers.Logging;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using IChartStyle = Zalrevel.Life.Charts.Abstractions.Chart.IChartStyle;

namespace Zalrevel.Life.Charts
{
    public class Chart : Canvas, IChart
    {
        public static readonly BindableProperty ChartDataProperty = BindableProperty.Create(
            propertyName: nameof(ChartData),
            returnType: typeof(IChartData),
            declaringType: typeof(Chart),
            defaultValue: default(IChartData),
            propertyChanged: null);

        public static readonly BindableProperty ChartStyleProperty = BindableProperty.Create(
            propertyName: nameof(ChartStyle),
            returnType: typeof(IChartStyle),
            declaringType: typeof(Chart),
            defaultValue: default(IChartStyle),
            propertyChanged: null);

        public Chart()
        {
            // Data and style are assigned up front so OnPaint has something to read before
            // anything is bound; the minimum height request of 100 keeps the view from being laid
            // out with no height.
            ChartData = new ChartData();
            ChartStyle = new EmptyChartStyle();
            MinimumHeightRequest = 100;
            HorizontalOptions = LayoutOptions.Fill;
        }

        public IChartData ChartData
        {
            get { return this.GetValue<IChartData>(ChartDataProperty); }
            set { SetValue(ChartDataProperty, value); }
        }

        public IChartStyle ChartStyle
        {
            get { return this.GetValue<IChartStyle>(ChartStyleProperty); }
            set { SetValue(ChartStyleProperty, value); }
        }

        /// <summary>
        /// This is read only once, when MinValueProperty is created during static initialisation,
        /// so changing it later does not change that property's default.
        /// </summary>
        public static double DefaultMinValue { get; set; } = 0;

        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(
            propertyName: nameof(MinValue),
            returnType: typeof(double),
            declaringType: typeof(Chart),
            defaultValue: DefaultMinValue,
            propertyChanged: null);

        /// <summary>
        /// Follows the same rule as DefaultMinValue, and is captured once by MaxValueProperty.
        /// </summary>
        public static double DefaultMaxValue { get; set; } = 100;

        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(
            propertyName: nameof(MaxValue),
            returnType: typeof(double),
            declaringType: typeof(Chart),
            defaultValue: DefaultMaxValue,
            propertyChanged: null);

        public double MinValue
        {
            get { return this.GetValue<double>(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return this.GetValue<double>(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        protected override void OnPaint(SKPaintSurfaceEventArgs e)
        {
            // Canvas has already cleared the surface, so with no data the view ends up blank and
            // only a warning is logged.
            if (ChartData is null)
            {
                this.Warn("ChartData == null");
                return;
            }

            var chartContext = new ChartDrawingContext(this, CanvasSynchronisationContext, e);
            // Visible sets must be refreshed before drawing, otherwise the previous paint's
            // filtered areas, paths and points would be rendered.
            ChartData.SetVisibleContext(chartContext);
            // Layers are drawn in the order chart, areas, paths, points, so later layers paint
            // over earlier ones; each renderer is null-checked and skipped when absent.
            ChartStyle.ChartRenderer?.Invoke(chartContext);
            foreach (var area in ChartData.VisibleAreas)
            {
                ChartStyle.ChartAreaRenderer?.Invoke(chartContext, area);
            }

            foreach (var path in ChartData.VisiblePaths)
            {
                ChartStyle.ChartPathRenderer?.Invoke(chartContext, path);
            }

            foreach (var point in ChartData.VisiblePoints)
            {
                ChartStyle.ChartPointRenderer?.Invoke(chartContext, point);
            }
        }
    }
}
