/*
 * Draws a chart's background grid, shaded areas, single points and paths onto a Skia canvas, and
 * exposes every visual setting as a Xamarin.Forms bindable property so it can be set or bound from
 * XAML. The constructor stores the protected virtual default methods in four public delegate
 * properties, and the chart calls those delegates, so a consumer can swap one renderer while a
 * subclass can override the defaults. Each default renderer reads the current property values at
 * draw time, maps chart values to canvas coordinates through the drawing context, and disposes its
 * own SKPaint when done. Path rendering draws the connecting line first and then the path points
 * on top of it.
 */
using System;
using System.Linq;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Chart;
using Zalrevel.Life.Charts.Helpers;
using Zalrevel.Life.Charts.Helpers.TimeTracking;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Bindable style object that both holds the drawing settings and carries the four renderer
    /// delegates the chart invokes.
    /// </summary>
    public class XamlChartStyle : BindableObject, IChartStyle
    {
        #region chart rendering

        /// <summary>
        /// The delegates are built from virtual methods on this instance, so a subclass that
        /// overrides a default renderer is the one the delegate calls.
        /// </summary>
        public XamlChartStyle()
        {
            ChartRenderer = DefaultChartRenderer;
            ChartAreaRenderer = DefaultChartAreaRenderer;
            ChartPointRenderer = DefaultChartPointRenderer;
            ChartPathRenderer = DefaultChartPathRenderer;
        }

        /// <summary>
        /// Invoked once per drawing pass for the grid; assigning another action replaces all grid
        /// drawing, including the GridStyle checks below.
        /// </summary>
        public Action<IChartDrawingContext> ChartRenderer { get; set; }

        protected virtual void DefaultChartRenderer(IChartDrawingContext drawingContext)
        {
            // Returning before the steps are computed skips the range building and value mapping
            // when no grid is wanted.
            if (GridStyle == Charts.GridStyle.None)
                return;

            var gridXSteps = GetGridXSteps(drawingContext);
            var gridYSteps = GetGridYSteps(drawingContext);

            // None has already returned, so only Lines and Dots are valid here; any other value,
            // such as an integer cast to GridStyle, throws.
            switch (GridStyle)
            {
                case Charts.GridStyle.Lines:
                {
                    DrawGridLines(drawingContext, gridYSteps, gridXSteps);
                    break;
                }
                case Charts.GridStyle.Dots:
                {
                    DrawGridPoints(drawingContext, gridYSteps, gridXSteps);
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Each Y position yields one horizontal line across the full width of DrawingRect, and
        /// each X position yields one vertical line across its full height. One stroke paint is
        /// shared by both loops.
        /// </summary>
        private void DrawGridLines(IChartDrawingContext drawingContext, float[] gridYSteps, float[] gridXSteps)
        {
            using (this.TimeTracker(null, "DrawGridLines"))
            using (var paint = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                StrokeWidth = GridStrokeWidth,
                Color = GridColor.ToSKColor()
            })
            {
                foreach (var y in gridYSteps)
                    drawingContext.Canvas.DrawLine(drawingContext.DrawingRect.Left, y, drawingContext.DrawingRect.Right,
                        y, paint);

                foreach (var x in gridXSteps)
                    drawingContext.Canvas.DrawLine(x, drawingContext.DrawingRect.Top, x, drawingContext.DrawingRect.Bottom,
                        paint);
            }
        }

        /// <summary>
        /// Dots go only at intersections, so the count is the product of both arrays: 5 X steps and
        /// 4 Y steps give 20 circles. If either array is empty nothing is drawn, whereas Lines
        /// still draws the one direction that has steps.
        /// </summary>
        private void DrawGridPoints(IChartDrawingContext drawingContext, float[] gridYSteps, float[] gridXSteps)
        {
            using (this.TimeTracker(null, "DrawGridPoints"))
            using (var paint = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = GridColor.ToSKColor(),
            })
            {
                foreach (var x in gridXSteps)
                foreach (var y in gridYSteps)
                    drawingContext.Canvas.DrawCircle(x, y, GridPointRadius, paint);
            }
        }

        /// <summary>
        /// Positions come from the range between From and To at GridHorizontalStep spacing, each
        /// mapped to a canvas coordinate.
        /// </summary>
        private float[] GetGridXSteps(IDrawingContext drawingContext)
        {
            // A zero step turns off the vertical grid lines; the default is zero, so they appear
            // only when a step is set.
            if (GridHorizontalStep == TimeSpan.Zero)
                return new float[0];

            return MathHelper.GetRange(drawingContext.From, drawingContext.To, GridHorizontalStep, true)
                .Select(drawingContext.MapValueToPosition)
                .ToArray();
        }

        private float[] GetGridYSteps(IChartDrawingContext drawingContext)
        {
            // NaN turns off the horizontal grid lines; the default is NaN, so none appear until a
            // step is set.
            if (double.IsNaN(GridVerticalStep))
                return new float[0];

            return MathHelper.GetRange(drawingContext.MinValue, drawingContext.MaxValue, GridVerticalStep, true)
                .Select(drawingContext.MapValueToPosition)
                .ToArray();
        }

        #endregion

        #region grid rendering

        /// <summary>
        /// Read once, while GridHorizontalStepProperty is created during type initialization, so it
        /// has to be declared above that field; an assignment made later does not change that
        /// property's default.
        /// </summary>
        public static TimeSpan DefaultGridHorizontalStep { get; set; } = TimeSpan.Zero;

        public static readonly BindableProperty GridHorizontalStepProperty =
            BindableProperty.Create(nameof(GridHorizontalStep), typeof(TimeSpan), typeof(XamlChartStyle),
                DefaultGridHorizontalStep);
        public TimeSpan GridHorizontalStep
        {
            get => this.GetValue<TimeSpan>(GridHorizontalStepProperty);
            set => SetValue(GridHorizontalStepProperty, value);
        }

        /// <summary>
        /// Same rule as DefaultGridHorizontalStep: its value is captured when
        /// GridVerticalStepProperty is created.
        /// </summary>
        public static double DefaultGridVerticalStep { get; set; } = double.NaN;

        public static readonly BindableProperty GridVerticalStepProperty =

            BindableProperty.Create(nameof(GridVerticalStep), typeof(double), typeof(XamlChartStyle),
                DefaultGridVerticalStep);
        public double GridVerticalStep
        {
            get => this.GetValue<double>(GridVerticalStepProperty);
            set => SetValue(GridVerticalStepProperty, value);
        }

        /// <summary>
        /// Dots is the default, so a grid shows as intersection points once both steps are set.
        /// </summary>
        public static readonly BindableProperty GridStyleProperty =
            BindableProperty.Create(nameof(GridStyle), typeof(GridStyle),
                typeof(XamlChartStyle), Charts.GridStyle.Dots);

        public GridStyle GridStyle
        {
            get => this.GetValue<GridStyle>(GridStyleProperty);
            set => SetValue(GridStyleProperty, value);
        }

        /// <summary>
        /// Used only by the Lines style as the stroke width; Dots uses GridPointRadius.
        /// </summary>
        public static readonly BindableProperty GridStrokeWidthProperty =
            BindableProperty.Create(nameof(GridStrokeWidth), typeof(float),
                typeof(XamlChartStyle), 2.0f);

        public float GridStrokeWidth
        {
            get => this.GetValue<float>(GridStrokeWidthProperty);
            set => SetValue(GridStrokeWidthProperty, value);
        }

        /// <summary>
        /// One color serves both grid styles.
        /// </summary>
        public static readonly BindableProperty GridColorProperty =
            BindableProperty.Create(nameof(GridColor), typeof(Color), typeof(XamlChartStyle),
                Color.FromRgb(81, 157, 189));

        public Color GridColor
        {
            get => this.GetValue<Color>(GridColorProperty);
            set => SetValue(GridColorProperty, value);
        }

        public static readonly BindableProperty GridPointRadiusProperty =
            BindableProperty.Create(nameof(GridPointRadius), typeof(float), typeof(XamlChartStyle), 2.0f);

        public float GridPointRadius
        {
            get => this.GetValue<float>(GridPointRadiusProperty);
            set => SetValue(GridPointRadiusProperty, value);
        }

        #endregion

        #region area rendering

        /// <summary>
        /// Invoked for each chart area; assigning another action replaces the fill and all four
        /// borders.
        /// </summary>
        public Action<IChartDrawingContext, IChartArea> ChartAreaRenderer { get; set; }

        /// <summary>
        /// Fills the area's rectangle, then strokes each enabled border side whose edge value falls
        /// within the visible range.
        /// </summary>
        protected virtual void DefaultChartAreaRenderer(IChartDrawingContext drawingContext,
            IChartArea area)
        {
            if (!IsAreasVisible)
                return;

            using (this.TimeTracker(null, "DefaultChartAreaRenderer"))
            using (var paint = new SKPaint())
            {
                // All four corners go through MapValueToCapPosition; From and To come from the X
                // axis and Min and Max from the value axis.
                var startX = drawingContext.MapValueToCapPosition(area.From);
                var endX = drawingContext.MapValueToCapPosition(area.To);
                var startY = drawingContext.MapValueToCapPosition(area.Min);
                var endY = drawingContext.MapValueToCapPosition(area.Max);
                // Width and height are signed differences. For example, startX 100 and endX 300
                // give a width of 200, and DrawRect gets the origin and size rather than two
                // corners.
                var width = endX - startX;
                var height = endY - startY;

                // The float alpha property is passed through PercentageToByte and replaces the
                // color's own alpha; the default of 1.0 is used for both fill and border.
                paint.Color = AreaFillColor.ToSKColor().WithAlpha(AreaFillColorAlpha.PercentageToByte());
                paint.Style = SKPaintStyle.Fill;
                drawingContext.Canvas.DrawRect(startX, startY, width, height, paint);

                // The same paint object is reused, so color, style and cap are reset here before
                // any border is stroked.
                paint.Color = AreaBorderColor.ToSKColor().WithAlpha(AreaBorderColorAlpha.PercentageToByte());
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeCap = AreaBorderStrokeCap;

                // A side is stroked only when its flag is set and its edge value lies within the
                // visible range as IsBetween judges it, so an area running past the visible window
                // gets no border on that side.
                if (AreaBorderSides.HasFlag(BorderSide.Left) &&
                    area.From.IsBetween(drawingContext.From, drawingContext.To, true))
                {
                    // Each side takes its width from the matching Thickness member; the default
                    // Thickness(4, 8) gives 4 for Left and Right and 8 for Top and Bottom.
                    paint.StrokeWidth = (float) AreaBorderStrokeSize.Left;
                    drawingContext.Canvas.DrawVerticalLine(startX, startY, endY, paint);
                }

                if (AreaBorderSides.HasFlag(BorderSide.Right) &&
                    area.To.IsBetween(drawingContext.From, drawingContext.To, true))
                {
                    paint.StrokeWidth = (float) AreaBorderStrokeSize.Right;
                    drawingContext.Canvas.DrawVerticalLine(endX, startY, endY, paint);
                }

                // Top is drawn at endY, the mapped Max value, and Bottom at startY, the mapped Min
                // value.
                if (AreaBorderSides.HasFlag(BorderSide.Top) &&
                    area.Max.IsBetween(drawingContext.MinValue, drawingContext.MaxValue, true))
                {
                    paint.StrokeWidth = (float) AreaBorderStrokeSize.Top;
                    drawingContext.Canvas.DrawHorizontalLine(startX, endX, endY, paint);
                }

                if (AreaBorderSides.HasFlag(BorderSide.Bottom) &&
                    area.Min.IsBetween(drawingContext.MinValue, drawingContext.MaxValue, true))
                {
                    paint.StrokeWidth = (float) AreaBorderStrokeSize.Bottom;
                    drawingContext.Canvas.DrawHorizontalLine(startX, endX, startY, paint);
                }
            }
        }

        /// <summary>
        /// When false, the area renderer returns before any paint is created.
        /// </summary>
        public static readonly BindableProperty IsAreasVisibleProperty =
            BindableProperty.Create(nameof(IsAreasVisible), typeof(bool), typeof(XamlChartStyle), true);

        public bool IsAreasVisible
        {
            get => this.GetValue<bool>(IsAreasVisibleProperty);
            set => SetValue(IsAreasVisibleProperty, value);
        }

        public static readonly BindableProperty AreaFillColorProperty =
            BindableProperty.Create(nameof(AreaFillColor), typeof(Color),
                typeof(XamlChartStyle), Color.FromRgb(233, 113, 22));

        public Color AreaFillColor
        {
            get => this.GetValue<Color>(AreaFillColorProperty);
            set => SetValue(AreaFillColorProperty, value);
        }

        /// <summary>
        /// Percentage-style value fed to PercentageToByte before it becomes the fill alpha.
        /// </summary>
        public static readonly BindableProperty AreaFillColorAlphaProperty =
            BindableProperty.Create(nameof(AreaFillColorAlpha), typeof(float), typeof(XamlChartStyle), 1.0f);

        public float AreaFillColorAlpha
        {
            get => this.GetValue<float>(AreaFillColorAlphaProperty);
            set => SetValue(AreaFillColorAlphaProperty, value);
        }

        public static readonly BindableProperty AreaBorderColorProperty =
            BindableProperty.Create(nameof(AreaBorderColor), typeof(Color),
                typeof(XamlChartStyle), Color.FromRgb(233, 113, 22));

        public Color AreaBorderColor
        {
            get => this.GetValue<Color>(AreaBorderColorProperty);
            set => SetValue(AreaBorderColorProperty, value);
        }

        public static readonly BindableProperty AreaBorderColorAlphaProperty =
            BindableProperty.Create(nameof(AreaBorderColorAlpha), typeof(float), typeof(XamlChartStyle), 1.0f);

        public float AreaBorderColorAlpha
        {
            get => this.GetValue<float>(AreaBorderColorAlphaProperty);
            set => SetValue(AreaBorderColorAlphaProperty, value);
        }

        /// <summary>
        /// Thickness is used here only for its four side values as stroke widths, not as spacing.
        /// </summary>
        public static readonly BindableProperty AreaBorderStrokeSizeProperty =
            BindableProperty.Create(nameof(AreaBorderStrokeSize), typeof(Thickness),
                typeof(XamlChartStyle), new Thickness(4.0, 8.0));

        public Thickness AreaBorderStrokeSize
        {
            get => this.GetValue<Thickness>(AreaBorderStrokeSizeProperty);
            set => SetValue(AreaBorderStrokeSizeProperty, value);
        }

        public static readonly BindableProperty AreaBorderStrokeCapProperty =
            BindableProperty.Create(nameof(AreaBorderStrokeCap), typeof(SKStrokeCap),
                typeof(XamlChartStyle), SKStrokeCap.Round);

        public SKStrokeCap AreaBorderStrokeCap
        {
            get => this.GetValue<SKStrokeCap>(AreaBorderStrokeCapProperty);
            set => SetValue(AreaBorderStrokeCapProperty, value);
        }

        /// <summary>
        /// Flags value; each side is tested separately with HasFlag, so any combination of sides
        /// can be stroked.
        /// </summary>
        public static readonly BindableProperty AreaBorderSidesProperty =
            BindableProperty.Create(nameof(AreaBorderSides), typeof(BorderSide), typeof(XamlChartStyle),
                BorderSide.All);

        public BorderSide AreaBorderSides
        {
            get => this.GetValue<BorderSide>(AreaBorderSidesProperty);
            set => SetValue(AreaBorderSidesProperty, value);
        }


        #endregion

        #region point rendering

        /// <summary>
        /// Invoked for each standalone chart point; path points are drawn by DrawPathPoint instead.
        /// </summary>
        public Action<IChartDrawingContext, IChartPoint> ChartPointRenderer { get; set; }

        /// <summary>
        /// Maps with MapValueToVisiblePosition, unlike DrawPathLine which uses MapValueToPosition,
        /// and draws one antialiased filled circle of PointRadius.
        /// </summary>
        protected virtual void DefaultChartPointRenderer(IChartDrawingContext drawingContext, IChartPoint point)
        {
            if(!IsPointsVisible)
                return;

            using (this.TimeTracker(null, "DefaultChartPointRenderer"))
            {
                var x = drawingContext.MapValueToVisiblePosition(point.Position);
                var y = drawingContext.MapValueToVisiblePosition(point.Value);

                using (var pointPaint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    IsAntialias = true,
                    Color = PointColor.ToSKColor()
                })
                {
                    drawingContext.Canvas.DrawCircle(x, y, PointRadius, pointPaint);
                }
            }
        }

        public static readonly BindableProperty IsPointsVisibleProperty =
            BindableProperty.Create(nameof(IsPointsVisible), typeof(bool), typeof(XamlChartStyle), true);

        public bool IsPointsVisible
        {
            get => this.GetValue<bool>(IsPointsVisibleProperty);
            set => SetValue(IsPointsVisibleProperty, value);
        }

        public static readonly BindableProperty PointColorProperty =
            BindableProperty.Create(nameof(PointColor), typeof(Color),
                typeof(XamlChartStyle), Color.FromRgb(233, 113, 22));

        public Color PointColor
        {
            get => this.GetValue<Color>(PointColorProperty);
            set => SetValue(PointColorProperty, value);
        }

        public static readonly BindableProperty PointRadiusProperty =
            BindableProperty.Create(nameof(PointRadius), typeof(float), typeof(XamlChartStyle), 16.0f);

        public float PointRadius
        {
            get => this.GetValue<float>(PointRadiusProperty);
            set => SetValue(PointRadiusProperty, value);
        }

        #endregion

        #region path rendering

        /// <summary>
        /// Invoked for each path; the default draws the line and then, if enabled, a circle at each
        /// visible point.
        /// </summary>
        public Action<IChartDrawingContext, IChartPath> ChartPathRenderer { get; set; }

        /// <summary>
        /// VisiblePoints is enumerated twice, once into a list for the line and once for the
        /// points, and the order keeps the points drawn over the line.
        /// </summary>
        protected virtual void DefaultChartPathRenderer(IChartDrawingContext drawingContext, IChartPath path)
        {
            // This switch hides the whole path, while IsPathLineVisible and IsPathPointsVisible
            // each hide only their part.
            if (!IsPathVisible)
                return;

            DrawPathLine(path.VisiblePoints.ToList(), drawingContext);

            foreach (var point in path.VisiblePoints)
                DrawPathPoint(point, drawingContext);
        }

        public static readonly BindableProperty IsPathVisibleProperty =
            BindableProperty.Create(nameof(IsPathVisible), typeof(bool), typeof(XamlChartStyle),
                true);

        public bool IsPathVisible
        {
            get => this.GetValue<bool>(IsPathVisibleProperty);
            set => SetValue(IsPathVisibleProperty, value);
        }

        /// <summary>
        /// False by default, so a path shows only its line unless this is turned on.
        /// </summary>
        public static readonly BindableProperty IsPathPointsVisibleProperty =
            BindableProperty.Create(nameof(IsPathPointsVisible), typeof(bool), typeof(XamlChartStyle),
                false);
        public bool IsPathPointsVisible
        {
            get => this.GetValue<bool>(IsPathPointsVisibleProperty);
            set => SetValue(IsPathPointsVisibleProperty, value);
        }

        /// <summary>
        /// Called once per visible point; the visibility check sits here, so overriding this method
        /// also takes over that check.
        /// </summary>
        protected virtual void DrawPathPoint(IChartPoint pathPoint, IChartDrawingContext chartDrawingContext)
        {
            if(!IsPathPointsVisible)
                return;

            using (this.TimeTracker(null, nameof(DrawPathPoint)))
            using (var pointPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = PathPointColor.ToSKColor()
            })
            {
                // Uses the same visible-position mapping as the standalone point renderer.
                var x = chartDrawingContext.MapValueToVisiblePosition(pathPoint.Position);
                var y = chartDrawingContext.MapValueToVisiblePosition(pathPoint.Value);

                chartDrawingContext.Canvas.DrawCircle(x, y, PathPointRadius, pointPaint);
            }
        }

        public static readonly BindableProperty PathPointColorProperty =
            BindableProperty.Create(nameof(PathPointColor), typeof(Color),
                typeof(XamlChartStyle), Color.FromRgb(233, 113, 22));

        public Color PathPointColor
        {
            get => this.GetValue<Color>(PathPointColorProperty);
            set => SetValue(PathPointColorProperty, value);
        }

        public static readonly BindableProperty PathPointRadiusProperty =
            BindableProperty.Create(nameof(PathPointRadius), typeof(float), typeof(XamlChartStyle), 16.0f);

        public float PathPointRadius
        {
            get => this.GetValue<float>(PathPointRadiusProperty);
            set => SetValue(PathPointRadiusProperty, value);
        }

        /// <summary>
        /// Has no explicit default, so the line paint gets no path effect unless one is set; any
        /// SKPathEffect assigned here goes straight onto the line paint.
        /// </summary>
        public static readonly BindableProperty PathLineEffectProperty =
            BindableProperty.Create(nameof(PathLineEffect), typeof(SKPathEffect), typeof(XamlChartStyle));

        public SKPathEffect PathLineEffect
        {
            get => this.GetValue<SKPathEffect>(PathLineEffectProperty);
            set => SetValue(PathLineEffectProperty, value);
        }

        public static readonly BindableProperty IsPathLineVisibleProperty =
            BindableProperty.Create(nameof(IsPathLineVisible), typeof(bool), typeof(XamlChartStyle),
                true);

        public bool IsPathLineVisible
        {
            get => this.GetValue<bool>(IsPathLineVisibleProperty);
            set => SetValue(IsPathLineVisibleProperty, value);
        }

        public static readonly BindableProperty PathLineColorProperty =
            BindableProperty.Create(nameof(PathLineColor), typeof(Color), typeof(XamlChartStyle),
                Color.FromRgb(81, 157, 189));

        public Color PathLineColor
        {
            get => this.GetValue<Color>(PathLineColorProperty);
            set => SetValue(PathLineColorProperty, value);
        }

        public static readonly BindableProperty PathLineStrokeWidthProperty =
            BindableProperty.Create(nameof(PathLineStrokeWidth), typeof(float), typeof(XamlChartStyle), 8.0f);

        public float PathLineStrokeWidth
        {
            get => this.GetValue<float>(PathLineStrokeWidthProperty);
            set => SetValue(PathLineStrokeWidthProperty, value);
        }

        /// <summary>
        /// Fraction of half the horizontal gap between two points by which the Bézier control
        /// points are moved inward; only the EaseInOut shape reads it.
        /// </summary>
        public static readonly BindableProperty PathLineEasingPercentageProperty =
            BindableProperty.Create(nameof(PathLineEasingPercentage), typeof(float), typeof(XamlChartStyle), 0.5f);

        public float PathLineEasingPercentage
        {
            get => this.GetValue<float>(PathLineEasingPercentageProperty);
            set => SetValue(PathLineEasingPercentageProperty, value);
        }

        public static readonly BindableProperty PathLineStrokeCapProperty =
            BindableProperty.Create(nameof(PathLineStrokeCap), typeof(SKStrokeCap), typeof(XamlChartStyle),
                SKStrokeCap.Round);

        public SKStrokeCap PathLineStrokeCap
        {
            get => this.GetValue<SKStrokeCap>(PathLineStrokeCapProperty);
            set => SetValue(PathLineStrokeCapProperty, value);
        }

        /// <summary>
        /// EaseInOut is the default, so paths are drawn as curves unless Linear is chosen.
        /// </summary>
        public static readonly BindableProperty PathLineShapeProperty =
            BindableProperty.Create(nameof(PathLineShape), typeof(ChartPathLineShape),
                typeof(XamlChartStyle), ChartPathLineShape.EaseInOut);

        public ChartPathLineShape PathLineShape
        {
            get => this.GetValue<ChartPathLineShape>(PathLineShapeProperty);
            set => SetValue(PathLineShapeProperty, value);
        }

        /// <summary>
        /// Builds one SKPath through all points in list order and strokes it in a single draw call.
        /// </summary>
        protected virtual void DrawPathLine(System.Collections.Generic.IList<IChartPoint> pathPoints,
            IChartDrawingContext chartDrawingContext)
        {
            if (!IsPathLineVisible)
                return;

            // A single point or an empty list has no segment to draw, so nothing is drawn and no
            // paint is created.
            if (pathPoints.Count() < 2)
                return;

            using (this.TimeTracker(null, nameof(DrawPathLine)))
            using (var linePaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = PathLineColor.ToSKColor(),
                StrokeWidth = PathLineStrokeWidth,
                StrokeCap = PathLineStrokeCap,
                IsAntialias = true,
                PathEffect = PathLineEffect
            })
            {
                using (var path = new SKPath())
                {
                    // The first point only sets the start position; every later point adds one
                    // segment ending at that point.
                    path.MoveTo(chartDrawingContext.MapValueToPosition(pathPoints.First().Position),
                        chartDrawingContext.MapValueToPosition(pathPoints.First().Value));

                    // Index-based loop, because the list is walked from its second element and
                    // read by position.
                    for (var i = 1; i < pathPoints.Count; i++)
                    {
                        var pathPoint = pathPoints[i];

                        var x = chartDrawingContext.MapValueToPosition(pathPoint.Position);
                        var y = chartDrawingContext.MapValueToPosition(pathPoint.Value);

                        switch (PathLineShape)
                        {
                            case ChartPathLineShape.Linear:
                            {
                                path.LineTo(x, y);
                                break;
                            }
                            // Curved segment whose first control point sits level with the
                            // previous point and whose second sits level with the new point, so
                            // the line leaves and arrives horizontally.
                            case ChartPathLineShape.EaseInOut:
                            {
                                // LastPoint is the end of the previous segment, which is the
                                // previous point after mapping.
                                var p1x = path.LastPoint.X;
                                var p1y = path.LastPoint.Y;
                                var width = x - p1x;

                                // For example, p1x 100, x 300 and a percentage of 0.5 give width
                                // 200, c1x 150 and c2x 250. At 0 the control points lie on the end
                                // points and the segment is straight; at 1 both control points
                                // meet at the horizontal midpoint.
                                var c1x = p1x + PathLineEasingPercentage * width / 2;
                                var c1y = p1y;

                                var c2x = x - PathLineEasingPercentage * width / 2;
                                var c2y = y;

                                path.CubicTo(c1x, c1y, c2x, c2y, x, y);

                                break;
                            }
                            // Any ChartPathLineShape value besides Linear and EaseInOut throws
                            // during the loop; the using blocks still dispose the path and paint.
                            default:
                            {
                                throw new ArgumentOutOfRangeException();
                            }
                        }
                    }

                    // Stroked once after all segments are added, so the effect and stroke cap
                    // apply to the whole path as one stroke.
                    chartDrawingContext.Canvas.DrawPath(path, linePaint);
                }
            }
        }

        #endregion
    }
}
