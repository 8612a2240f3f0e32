/*
 * Draws a horizontal time axis onto a SkiaSharp canvas: a bar, primary and secondary tick marks,
 * time labels, highlighted areas and single points. Every visual setting is a Xamarin.Forms
 * bindable property, so it can be set or bound from XAML. The constructor points three public
 * delegates at virtual default renderers: AxisRenderer draws the bar and the scale for a whole
 * drawing context, and the other two each draw one area or one point. All vertical placement
 * starts from GetBarYPosition, so BarPosition decides whether ticks, areas and labels grow
 * downward, upward or both ways. Each drawing step creates and disposes its own SKPaint inside a
 * TimeTracker scope.
 */
using System;
using System.Linq;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Helpers;
using Zalrevel.Life.Charts.Helpers.TimeTracking;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.Life.Charts
{
	public class XamlAxisStyle : Xamarin.Forms.BindableObject, IAxisStyle
	{
		/// <summary>
		/// Binding the delegates to the virtual methods on this means a subclass override is what
		/// the delegate calls. The properties are get-only, so this binding cannot be changed after
		/// construction.
		/// </summary>
		public XamlAxisStyle()
		{
			this.AxisRenderer = this.DefaultAxisRenderer;
			this.AxisAreaRenderer = this.DefaultAxisAreaRenderer;
			this.AxisPointRenderer = this.DefaultAxisPointRenderer;
		}
		
		#region - AxisRenderer -
		public Action<IAxisDrawingContext> AxisRenderer { get; }

		/// <summary>
		/// The bar is drawn before the scale, so tick marks and labels paint over the bar rather
		/// than under it.
		/// </summary>
		protected virtual void DefaultAxisRenderer(IAxisDrawingContext drawingContext)
		{
			if (this.IsBarVisible)
				this.DrawBar(drawingContext);

			if (this.IsScaleVisible)
				this.DrawScale(drawingContext);
		}
		#endregion

		#region - BarRenderer -
		protected virtual void DrawBar(IAxisDrawingContext drawingContext)
		{
			// The line spans the full width of DrawingRect at the bar's centre line. Because the
			// stroke is centred on that line, the bar's thickness is split evenly above and below
			// it.
			using (this.TimeTracker())
			using (var barPaint = new SKPaint { Style = SKPaintStyle.Stroke, StrokeWidth = this.BarStrokeWidth, Color = this.BarColor.ToSKColor() })
				drawingContext.Canvas.DrawHorizontalLine(drawingContext.DrawingRect.Left, drawingContext.DrawingRect.Right, this.GetBarYPosition(drawingContext), barPaint);
		}

		/// <summary>
		/// Returns the centre line of the bar. Top and Bottom are moved inward by half the stroke
		/// so the whole stroke stays inside the rect. Example: rect Top 0, Bottom 100, stroke 8
		/// gives Top → 4 (bar covers 0..8) and Bottom → 96 (bar covers 92..100). Center uses MidY
		/// unchanged, and any other enum value throws.
		/// </summary>
		protected virtual float GetBarYPosition(IAxisDrawingContext drawingContext)
		{
			return this.BarPosition switch
			{
				AxisBarPosition.Top => drawingContext.DrawingRect.Top + this.BarStrokeWidth / 2,
				AxisBarPosition.Center => drawingContext.DrawingRect.MidY,
				AxisBarPosition.Bottom => drawingContext.DrawingRect.Bottom - this.BarStrokeWidth / 2,
				_ => throw new ArgumentOutOfRangeException()
			};
		}
		#endregion

		#region - ScaleRenderer -
		/// <summary>
		/// Secondary ticks come first so that the longer primary ticks are painted over them
		/// wherever the two coincide. Labels come last so they sit on top.
		/// </summary>
		protected virtual void DrawScale(IAxisDrawingContext drawingContext)
		{
			if (this.IsScaleSecondaryStepVisible)
				this.DrawScaleSecondarySteps(drawingContext);

			if (this.IsScalePrimaryStepVisible)
				this.DrawScalePrimarySteps(drawingContext);

			if (this.IsScaleLabelVisible)
				this.DrawScaleLabelSteps(drawingContext);
		}
		#endregion

		#region - ScalePrimaryRenderer -
		/// <summary>
		/// Ticks start at the bar's centre line and run away from the rect edge the bar is attached
		/// to. Example with stroke 8 and length 18: Bottom in a 0..100 rect gives y 78..96, Top
		/// gives 4..22, and Center runs from MidY−18 to MidY+18.
		/// </summary>
		protected virtual void DrawScalePrimarySteps(IAxisDrawingContext drawingContext)
		{
			using (this.TimeTracker()) {
				var positions = this.GetScalePrimarySteps(drawingContext);
				using (var paint = new SKPaint { Style = SKPaintStyle.Stroke, StrokeCap = this.ScalePrimaryStrokeCap, StrokeWidth = this.ScalePrimaryStepStrokeWidth, Color = this.ScalePrimaryColor.ToSKColor() }) {
					var fromBarPosition = this.GetBarYPosition(drawingContext);
					var toBarPosition = fromBarPosition;

					// This switch mirrors the one in GetBarYPosition. A new AxisBarPosition value
					// must be handled in both places, or drawing throws.
					switch (this.BarPosition) {
						case AxisBarPosition.Top:
							toBarPosition += this.ScalePrimaryStepLength;
							break;

						case AxisBarPosition.Center:
							fromBarPosition -= this.ScalePrimaryStepLength;
							toBarPosition += this.ScalePrimaryStepLength;
							break;

						case AxisBarPosition.Bottom:
							fromBarPosition -= this.ScalePrimaryStepLength;
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}

					foreach (var position in positions)
						drawingContext.Canvas.DrawVerticalLine(position, fromBarPosition, toBarPosition, paint);
				}
			}
		}

		/// <summary>
		/// A zero step disables the primary ticks by returning an empty array without calling
		/// GetRange. Otherwise the times GetRange yields between From and To are mapped to x
		/// positions by the context.
		/// </summary>
		private float[] GetScalePrimarySteps(IDrawingContext drawingContext)
		{
			return this.ScalePrimaryStep == TimeSpan.Zero
				? new float[0]
				: MathHelper
					.GetRange(drawingContext.From, drawingContext.To, this.ScalePrimaryStep, true)
					.Select(drawingContext.MapValueToPosition)
					.ToArray();
		}
		#endregion

		#region - ScaleSecondaryRenderer -
		/// <summary>
		/// Same layout as the primary ticks, but with the secondary length, width, colour and cap.
		/// With the defaults (8 versus 18) the secondary ticks are shorter and end inside the
		/// primary ones.
		/// </summary>
		protected virtual void DrawScaleSecondarySteps(IAxisDrawingContext drawingContext)
		{
			using (this.TimeTracker()) {
				var positions = this.GetScaleSecondarySteps(drawingContext);
				using (var paint = new SKPaint { Style = SKPaintStyle.Stroke, StrokeCap = this.ScaleSecondaryStrokeCap, StrokeWidth = this.ScaleSecondaryStepStrokeWidth, Color = this.ScaleSecondaryColor.ToSKColor() }) {
					var fromBarPosition = this.GetBarYPosition(drawingContext);
					var toBarPosition = fromBarPosition;

					switch (this.BarPosition) {
						case AxisBarPosition.Top:
							toBarPosition += this.ScaleSecondaryStepLength;
							break;

						case AxisBarPosition.Center:
							fromBarPosition -= this.ScaleSecondaryStepLength;
							toBarPosition += this.ScaleSecondaryStepLength;
							break;

						case AxisBarPosition.Bottom:
							fromBarPosition -= this.ScaleSecondaryStepLength;
							break;

						default:
							throw new ArgumentOutOfRangeException();
					}

					foreach (var position in positions)
						drawingContext.Canvas.DrawVerticalLine(position, fromBarPosition, toBarPosition, paint);
				}
			}
		}

		/// <summary>
		/// A zero step yields no secondary ticks. The defaults of 1 second here and 5 seconds for
		/// primary put a primary tick over every fifth secondary one when GetRange starts both at
		/// the same time.
		/// </summary>
		private float[] GetScaleSecondarySteps(IDrawingContext drawingContext)
		{
			return this.ScaleSecondaryStep == TimeSpan.Zero
				? new float[0]
				: MathHelper
					.GetRange(drawingContext.From, drawingContext.To, this.ScaleSecondaryStep, true)
					.Select(drawingContext.MapValueToPosition)
					.ToArray();
		}
		#endregion

		#region - ScaleLabelRenderer -
		/// <summary>
		/// Labels are only placed for Top or Bottom bars. Center returns before any timing or paint
		/// work, so no labels appear at all in that mode.
		/// </summary>
		protected virtual void DrawScaleLabelSteps(IAxisDrawingContext drawingContext)
		{
			if (this.BarPosition == AxisBarPosition.Center)
				return;

			using (this.TimeTracker()) {
				var labels = this.GetScaleLabelSteps(drawingContext);
				using (var paint = new SKPaint { Color = this.ScaleLabelColor.ToSKColor(), TextSize = this.ScaleLabelTextSize, Typeface = this.ScaleLabelTypeFace, TextAlign = this.ScaleLabelTextAlign, IsAntialias = true }) {
					var labelOffset = 0f;
					// SkiaSharp draws text with y as the baseline. A Top bar therefore needs the
					// text height added so the glyphs clear the bar and the primary ticks; the
					// height is measured from sample text in this same paint. Example: stroke 8,
					// length 18, measured height 26 gives a baseline 56 below Top.
					if (this.BarPosition == AxisBarPosition.Top) {
						var textBounds = new SKRect();
						paint.MeasureText ("XX", ref textBounds);
						labelOffset = this.BarStrokeWidth + this.ScalePrimaryStepLength + textBounds.Height + 4;
					}

					// For a Bottom bar, the baseline goes above the bar and the primary ticks with
					// a 4-pixel gap. Example: height 100, stroke 8, length 18 gives a baseline 70
					// below Top. Both offsets use the primary tick length even when primary ticks
					// are hidden.
					if (this.BarPosition == AxisBarPosition.Bottom)
						labelOffset = drawingContext.DrawingRect.Height - this.BarStrokeWidth - this.ScalePrimaryStepLength - 4;


					// Each label's x is the mapped position of its time. With the default Center
					// alignment, the text is centred on the tick at that time.
					foreach (var date in labels)
						drawingContext.Canvas.DrawText(date.ToString(this.ScaleLabelStepFormat), drawingContext.MapValueToPosition(date), drawingContext.DrawingRect.Top + labelOffset, paint);
				}
			}
		}

		/// <summary>
		/// Returns raw times rather than positions, because the label text is formatted from the
		/// time itself and mapped to x at draw time. A zero step gives no labels.
		/// </summary>
		private DateTime[] GetScaleLabelSteps(IDrawingContext drawingContext)
		{
			return this.ScaleLabelStep == TimeSpan.Zero
				? new DateTime[0]
				: MathHelper
					.GetRange(drawingContext.From, drawingContext.To, this.ScaleLabelStep, true)
					.ToArray();
		}
		#endregion

		#region - AxisAreaRenderer -
		public Action<IAxisDrawingContext, IAxisArea> AxisAreaRenderer { get; }
		
		/// <summary>
		/// The rectangle runs horizontally between the mapped start and end of the area. Vertically
		/// it runs from the bar's centre line outward past the bar by AreaHeight. Example with a
		/// Bottom bar at y 96, stroke 8, height 8: y 84..96, so it covers the bar's upper half and
		/// 8 pixels above it.
		/// </summary>
		protected virtual void DefaultAxisAreaRenderer(IAxisDrawingContext drawingContext, IAxisArea area)
		{
			if (!this.IsAreasVisible)
				return;

			using (this.TimeTracker())
			using (var areaPaint = new SKPaint { Style = SKPaintStyle.Fill, Color = this.AreaColor.ToSKColor() }) {
				var fromX = drawingContext.MapValueToCapPosition(area.From);
				var toX = drawingContext.MapValueToCapPosition(area.To);
				var fromY = this.GetBarYPosition(drawingContext);
				var toY = fromY;

				var halfBarSize = this.BarStrokeWidth / 2;
				// Adding halfBarSize makes AreaHeight measure from the bar's outer edge rather
				// than from its centre line. Center grows the rect on both sides.
				switch (this.BarPosition) {
					case AxisBarPosition.Top:
						toY += halfBarSize + this.AreaHeight;
						break;

					case AxisBarPosition.Center:
						fromY -= halfBarSize + this.AreaHeight;
						toY += halfBarSize + this.AreaHeight;
						break;

					case AxisBarPosition.Bottom:
						fromY -= halfBarSize + this.AreaHeight;
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}

				// DrawRect here takes a width and height, so the corner coordinates computed above
				// are turned into sizes.
				var width = toX - fromX;
				var height = toY - fromY;
				drawingContext.Canvas.DrawRect(fromX, fromY, width, height, areaPaint);
			}
		}
		#endregion

		#region - AxisPointRenderer -
		public Action<IAxisDrawingContext, IAxisPoint> AxisPointRenderer { get; }

		protected virtual void DefaultAxisPointRenderer(IAxisDrawingContext drawingContext, IAxisPoint point)
		{
			if (!this.IsPointsVisible)
				return;

			using (this.TimeTracker())
			using (var pointPaint = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true, Color = this.PointColor.ToSKColor() }) {
				// The circle is centred on the bar's centre line, so with the default radius 16
				// and stroke 8 it extends 12 pixels beyond each edge of the bar.
				var pointX = drawingContext.MapValueToVisiblePosition(point.Position);
				var pointY = this.GetBarYPosition(drawingContext);
				drawingContext.Canvas.DrawCircle(pointX, pointY, this.PointRadius, pointPaint);
			}
		}
		#endregion

		#region - Properties -
		#region - AxisRenderer -

		/// <summary>
		/// Turns off only the bar line. Ticks, labels, areas and points still use the bar's
		/// position and stroke width for placement.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty IsBarVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsBarVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsBarVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsBarVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsBarVisibleProperty, value);
		}

		/// <summary>
		/// Drives every vertical offset in the class. The default Bottom attaches the axis to the
		/// bottom of the drawing rect.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty BarPositionProperty = Xamarin.Forms.BindableProperty.Create(nameof(BarPosition), typeof(AxisBarPosition), typeof(XamlAxisStyle), AxisBarPosition.Bottom);
		public AxisBarPosition BarPosition
		{
			get => this.GetValue<AxisBarPosition>(XamlAxisStyle.BarPositionProperty);
			set => this.SetValue(XamlAxisStyle.BarPositionProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty BarColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(BarColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(81, 157, 189));
		public Xamarin.Forms.Color BarColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.BarColorProperty);
			set => this.SetValue(XamlAxisStyle.BarColorProperty, value);
		}

		/// <summary>
		/// Besides the bar thickness, this value shifts the bar's centre line and the label
		/// baselines, and it widens areas by half its value on each side.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty BarStrokeWidthProperty = Xamarin.Forms.BindableProperty.Create(nameof(BarStrokeWidth), typeof(float), typeof(XamlAxisStyle), 8f);
		public float BarStrokeWidth
		{
			get => this.GetValue<float>(XamlAxisStyle.BarStrokeWidthProperty);
			set => this.SetValue(XamlAxisStyle.BarStrokeWidthProperty, value);
		}
		#endregion

		#region - ScaleRenderer -
		/// <summary>
		/// Off by default, so no ticks or labels are drawn unless this is enabled, whatever the
		/// step settings are.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty IsScaleVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsScaleVisible), typeof(bool), typeof(XamlAxisStyle), false);
		public bool IsScaleVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsScaleVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsScaleVisibleProperty, value);
		}
		#endregion

		#region - AxisRenderer > ScaleRenderer > ScalePrimaryRenderer -

		/// <summary>
		/// Time distance between primary ticks. TimeSpan.Zero disables them without touching the
		/// visibility flag.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScalePrimaryStepProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScalePrimaryStep), typeof(TimeSpan), typeof(XamlAxisStyle), TimeSpan.FromSeconds(5));
		public TimeSpan ScalePrimaryStep
		{
			get => this.GetValue<TimeSpan>(XamlAxisStyle.ScalePrimaryStepProperty);
			set => this.SetValue(XamlAxisStyle.ScalePrimaryStepProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty IsScalePrimaryStepVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsScalePrimaryStepVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsScalePrimaryStepVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsScalePrimaryStepVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsScalePrimaryStepVisibleProperty, value);
		}

		/// <summary>
		/// Pixel length of primary ticks. It also enters the label baseline offset for both Top and
		/// Bottom bars.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScalePrimaryStepLengthProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScalePrimaryStepLength), typeof(float), typeof(XamlAxisStyle), 18f);
		public float ScalePrimaryStepLength
		{
			get => this.GetValue<float>(XamlAxisStyle.ScalePrimaryStepLengthProperty);
			set => this.SetValue(XamlAxisStyle.ScalePrimaryStepLengthProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScalePrimaryStepStrokeWidthProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScalePrimaryStepStrokeWidth), typeof(float), typeof(XamlAxisStyle), 4f);
		public float ScalePrimaryStepStrokeWidth
		{
			get => this.GetValue<float>(XamlAxisStyle.ScalePrimaryStepStrokeWidthProperty);
			set => this.SetValue(XamlAxisStyle.ScalePrimaryStepStrokeWidthProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScalePrimaryColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScalePrimaryColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(81, 157, 189));
		public Xamarin.Forms.Color ScalePrimaryColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.ScalePrimaryColorProperty);
			set => this.SetValue(XamlAxisStyle.ScalePrimaryColorProperty, value);
		}

		/// <summary>
		/// Round caps stretch each tick by half its stroke width past both ends of the computed
		/// line.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScalePrimaryStrokeCapProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScalePrimaryStrokeCap), typeof(SKStrokeCap), typeof(XamlAxisStyle), SKStrokeCap.Round);
		public SKStrokeCap ScalePrimaryStrokeCap
		{
			get => this.GetValue<SKStrokeCap>(XamlAxisStyle.ScalePrimaryStrokeCapProperty);
			set => this.SetValue(XamlAxisStyle.ScalePrimaryStrokeCapProperty, value);
		}
		#endregion

		#region - ScaleSecondaryRenderer -

		/// <summary>
		/// Time distance between secondary ticks. Zero disables them.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScaleSecondaryStepProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleSecondaryStep), typeof(TimeSpan), typeof(XamlAxisStyle), TimeSpan.FromSeconds(1));
		public TimeSpan ScaleSecondaryStep
		{
			get => this.GetValue<TimeSpan>(XamlAxisStyle.ScaleSecondaryStepProperty);
			set => this.SetValue(XamlAxisStyle.ScaleSecondaryStepProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty IsScaleSecondaryStepVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsScaleSecondaryStepVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsScaleSecondaryStepVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsScaleSecondaryStepVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsScaleSecondaryStepVisibleProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleSecondaryStepLengthProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleSecondaryStepLength), typeof(float), typeof(XamlAxisStyle), 8f);
		public float ScaleSecondaryStepLength
		{
			get => this.GetValue<float>(XamlAxisStyle.ScaleSecondaryStepLengthProperty);
			set => this.SetValue(XamlAxisStyle.ScaleSecondaryStepLengthProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleSecondaryStepStrokeWidthProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleSecondaryStepStrokeWidth), typeof(float), typeof(XamlAxisStyle), 4f);
		public float ScaleSecondaryStepStrokeWidth
		{
			get => this.GetValue<float>(XamlAxisStyle.ScaleSecondaryStepStrokeWidthProperty);
			set => this.SetValue(XamlAxisStyle.ScaleSecondaryStepStrokeWidthProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleSecondaryColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleSecondaryColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(81, 157, 189));
		public Xamarin.Forms.Color ScaleSecondaryColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.ScaleSecondaryColorProperty);
			set => this.SetValue(XamlAxisStyle.ScaleSecondaryColorProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleSecondaryStrokeCapProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleSecondaryStrokeCap), typeof(SKStrokeCap), typeof(XamlAxisStyle), SKStrokeCap.Round);
		public SKStrokeCap ScaleSecondaryStrokeCap
		{
			get => this.GetValue<SKStrokeCap>(XamlAxisStyle.ScaleSecondaryStrokeCapProperty);
			set => this.SetValue(XamlAxisStyle.ScaleSecondaryStrokeCapProperty, value);
		}
		#endregion

		#region - AxisRenderer > ScaleRenderer > ScaleLabelRenderer -

		/// <summary>
		/// A standard .NET custom DateTime format string applied to each label time. The default
		/// prints only the seconds part, after a time separator.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScaleLabelStepFormatProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelStepFormat), typeof(string), typeof(XamlAxisStyle), @":ss");
		public string ScaleLabelStepFormat
		{
			get => this.GetValue<string>(XamlAxisStyle.ScaleLabelStepFormatProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelStepFormatProperty, value);
		}

		/// <summary>
		/// Time distance between labels. Zero disables them. The default of 15 seconds lines up
		/// with every third default primary tick when their ranges start at the same time.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScaleLabelStepProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelStep), typeof(TimeSpan), typeof(XamlAxisStyle), TimeSpan.FromSeconds(15));
		public TimeSpan ScaleLabelStep
		{
			get => this.GetValue<TimeSpan>(XamlAxisStyle.ScaleLabelStepProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelStepProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty IsScaleLabelVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsScaleLabelVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsScaleLabelVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsScaleLabelVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsScaleLabelVisibleProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleLabelColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(81, 157, 189));
		public Xamarin.Forms.Color ScaleLabelColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.ScaleLabelColorProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelColorProperty, value);
		}

		/// <summary>
		/// Also sets the measured text height used to place labels under a Top bar.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScaleLabelTextSizeProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelTextSize), typeof(float), typeof(XamlAxisStyle), 36f);
		public float ScaleLabelTextSize
		{
			get => this.GetValue<float>(XamlAxisStyle.ScaleLabelTextSizeProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelTextSizeProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty ScaleLabelTextAlignProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelTextAlign), typeof(SKTextAlign), typeof(XamlAxisStyle), SKTextAlign.Center);
		public SKTextAlign ScaleLabelTextAlign
		{
			get => this.GetValue<SKTextAlign>(XamlAxisStyle.ScaleLabelTextAlignProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelTextAlignProperty, value);
		}

		/// <summary>
		/// The default typeface is created once, when the type is initialised, and is the same
		/// object for every instance that does not set its own.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty ScaleLabelTypeFaceProperty = Xamarin.Forms.BindableProperty.Create(nameof(ScaleLabelTypeFace), typeof(SKTypeface), typeof(XamlAxisStyle), SKTypeface.FromFamilyName ("Arial"));
		public SKTypeface ScaleLabelTypeFace
		{
			get => this.GetValue<SKTypeface>(XamlAxisStyle.ScaleLabelTypeFaceProperty);
			set => this.SetValue(XamlAxisStyle.ScaleLabelTypeFaceProperty, value);
		}
		#endregion

		#region - AxisAreaRenderer -
		public static readonly Xamarin.Forms.BindableProperty IsAreasVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsAreasVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsAreasVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsAreasVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsAreasVisibleProperty, value);
		}

		/// <summary>
		/// Pixels an area extends beyond the bar's outer edge, on the side away from the rect edge,
		/// or on both sides for Center.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty AreaHeightProperty = Xamarin.Forms.BindableProperty.Create(nameof(AreaHeight), typeof(float), typeof(XamlAxisStyle), 8f);
		public float AreaHeight
		{
			get => this.GetValue<float>(XamlAxisStyle.AreaHeightProperty);
			set => this.SetValue(XamlAxisStyle.AreaHeightProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty AreaColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(AreaColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(233, 113, 22));
		public Xamarin.Forms.Color AreaColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.AreaColorProperty);
			set => this.SetValue(XamlAxisStyle.AreaColorProperty, value);
		}
		#endregion

		#region - AxisPointRenderer -
		public static readonly Xamarin.Forms.BindableProperty IsPointsVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsPointsVisible), typeof(bool), typeof(XamlAxisStyle), true);
		public bool IsPointsVisible
		{
			get => this.GetValue<bool>(XamlAxisStyle.IsPointsVisibleProperty);
			set => this.SetValue(XamlAxisStyle.IsPointsVisibleProperty, value);
		}

		public static readonly Xamarin.Forms.BindableProperty PointColorProperty = Xamarin.Forms.BindableProperty.Create(nameof(PointColor), typeof(Xamarin.Forms.Color), typeof(XamlAxisStyle), Xamarin.Forms.Color.FromRgb(233, 113, 22));
		public Xamarin.Forms.Color PointColor
		{
			get => this.GetValue<Xamarin.Forms.Color>(XamlAxisStyle.PointColorProperty);
			set => this.SetValue(XamlAxisStyle.PointColorProperty, value);
		}

		/// <summary>
		/// Circle radius in pixels around the point's position on the bar's centre line.
		/// </summary>
		public static readonly Xamarin.Forms.BindableProperty PointRadiusProperty = Xamarin.Forms.BindableProperty.Create(nameof(PointRadius), typeof(float), typeof(XamlAxisStyle), 16f);
		public float PointRadius
		{
			get => this.GetValue<float>(XamlAxisStyle.PointRadiusProperty);
			set => this.SetValue(XamlAxisStyle.PointRadiusProperty, value);
		}
		#endregion
		#endregion
	}
}
