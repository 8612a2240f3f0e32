/*
 * Skia drawing style for the compressions chart. The path renderer picks a solid or dashed line
 * from each CompressionPathModel. The area renderer draws each InitialAssessmentArea as a bar with
 * a duration label. The point renderer draws a shock icon with a vertical line at each point's
 * time. Bars and icons are centred on the same y, halfway into the lower masked band set by
 * LowerMaskYValue. The constructor sets the visibility flags, picks a bold font file for some UI
 * languages and loads the shock SVG once; every point draw reuses that SVG.
 */
using System;
using System.Globalization;
using System.IO;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts.Styles
{
    public class CompressionsChartStyle : XamlChartStyle
    {
        /// <summary>
        /// Bindable backing store for LowerMaskYValue, so XAML can bind the height of the lower
        /// masked band.
        /// </summary>
        public static readonly BindableProperty LowerMaskYValueProperty = BindableProperty.Create(nameof(LowerMaskYValue), typeof(double), typeof(RateChartStyle));

        /// <summary>
        /// Dash pattern of 5 on, 5 off, used for paths that are not good.
        /// </summary>
        private readonly static float[] DashesSet = { 5, 5 };

        /// <summary>
        /// Path of a bold font file for Korean or Japanese UI; it stays null for other languages,
        /// and the label then keeps the paint's default typeface.
        /// </summary>
        private string specificFontFile;

        private const float InitialAssessmentBarHeight = 40;

        private const float HalfInitialAssessmentBarHeight = 20;

        private const float DashesInterval = 20;

        private const float StripeWidth = 9;

        private const float TextSize = 40;

        private const float ShockImageSize = 60;

        private const float HalfShockImageSize = 30;

        private const float ShockLineWidth = 4;

        /// <summary>
        /// Shock icon, loaded once in the constructor and drawn at every point.
        /// </summary>
        private SKSvg svgShockImage;

        /// <summary>
        /// Read as a percentage of the drawing height; the renderers use half of it as the y for
        /// bars and icons. An equal value is skipped before SetValue, so no extra change event is
        /// raised.
        /// </summary>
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
        /// Initialize must set the style flags and font before the image is loaded; after both
        /// calls the renderers can run.
        /// </summary>
        public CompressionsChartStyle()
        {
            Initialize();
            InitizlizeImage();
        }
        #region User drawning
        /// <summary>
        /// Casts every path to CompressionPathModel. The line effect and colour are set before the
        /// base call draws the path. Both are reset on every call, so one path's dash never carries
        /// over to the next.
        /// </summary>
        protected override void DefaultChartPathRenderer(IChartDrawingContext drawingContext, IChartPath path)
        {
            if (((CompressionPathModel)path).IsGood)
            {
                PathLineEffect = null;
                PathLineColor = StyleHelper.GetColor("ColorGood");
            }
            else
            {
                // The second argument of CreateDash is the dash phase, so DashesInterval shifts
                // the pattern by 20.
                PathLineEffect = SKPathEffect.CreateDash(DashesSet, DashesInterval);
                PathLineColor = StyleHelper.GetColor("ColorWarning");
            }
            base.DefaultChartPathRenderer(drawingContext, path);
        }

        /// <summary>
        /// Areas of any other type are skipped.
        /// </summary>
        protected override void DefaultChartAreaRenderer(IChartDrawingContext drawingContext, IChartArea area)
        {
            if (!(area is InitialAssessmentArea initialAssessmentArea))
            {
                return;
            }

            // Example: a height of 400 and a LowerMaskYValue of 20 give 400 - 4 * 20 / 2 = 360.
            // That is halfway into the 80-unit band.
            var middleY = drawingContext.DrawingRect.Height - (drawingContext.DrawingRect.Height / 100 * LowerMaskYValue / 2);

            var from = drawingContext.MapValueToCapPosition(initialAssessmentArea.From);
            var to = drawingContext.MapValueToCapPosition(initialAssessmentArea.To);

            // A mapped 0 is taken to mean the area starts at or before the visible start. Its
            // start is mirrored across drawingContext.From, mapped and negated, so the bar begins
            // left of the edge and is cut off rather than squashed. Example: visible start 10 s
            // and area start 8 s: 12 s is mapped, say to 50, which gives -50.
            if (from == 0)
            {
                var newFrom = drawingContext.From + (drawingContext.From - area.From);
                from = -drawingContext.MapValueToCapPosition(newFrom);
            }

            // The bar is 40 units tall, from -20 to +20 around middleY.
            var y0 = -(HalfInitialAssessmentBarHeight);
            var y1 = (HalfInitialAssessmentBarHeight);

            DrawInitialAssessmentBar(drawingContext, initialAssessmentArea, (float)middleY, from, to, y0, y1);

            // Must follow DrawInitialAssessmentBar: the label is drawn in the translated and
            // flipped space that the bar leaves saved on the canvas, and the label pops it.
            DrawInitialAssessmentTimeLabel(drawingContext, initialAssessmentArea, from, to, y0, y1);
        }

        protected override void DefaultChartPointRenderer(IChartDrawingContext drawingContext, IChartPoint point)
        {
            var middleY = drawingContext.DrawingRect.Height - (drawingContext.DrawingRect.Height / 100 * LowerMaskYValue / 2);

            // A position of 0 is mirrored across the visible start, as in the area renderer.
            var position = drawingContext.MapValueToCapPosition(point.Position);

            if (position == 0)
            {
                var newPosition = drawingContext.From + (drawingContext.From - point.Position);
                position = -drawingContext.MapValueToCapPosition(newPosition);
            }
            drawingContext.Canvas.Save();

            // After this translate and the y flip, a picture drawn over 0..60 covers x from
            // position-30 to position+30 and y from middleY+30 to middleY-30. That centres the
            // icon on the point.
            drawingContext.Canvas.Translate(position - HalfShockImageSize, (float)middleY + HalfShockImageSize);
            drawingContext.Canvas.Scale(1, -1);

            // Scales the SVG's cull rectangle to 60 by 60, whatever its own size.
            var xRatio = ShockImageSize / svgShockImage.Picture.CullRect.Width;
            var yRatio = ShockImageSize / svgShockImage.Picture.CullRect.Height;

            var matrix = SKMatrix.CreateScale(xRatio, yRatio);

            drawingContext.Canvas.DrawPicture(svgShockImage.Picture, ref matrix);


            // Moves to the icon's horizontal centre and undoes the flip, so the line starts at the
            // icon's edge and runs one drawing height from there.
            drawingContext.Canvas.Translate(HalfShockImageSize, 0);
            drawingContext.Canvas.Scale(1, -1);

            using (var paint = new SKPaint())
            {
                paint.Color = SKColor.Parse(StyleHelper.GetColor("ColorShockOnChart").ToHex());
                paint.Style = SKPaintStyle.Stroke;
                paint.StrokeWidth = ShockLineWidth;

                var p0 = new SKPoint(0, 0);
                var p1 = new SKPoint(0, drawingContext.DrawingRect.Height);
                drawingContext.Canvas.DrawLine(p0, p1, paint);
            }
            // Restores the canvas as saved before the icon, so the next point starts from
            // untransformed coordinates.
            drawingContext.Canvas.Restore();

        }
        #endregion

     
        /// <summary>
        /// Hides chart points and areas and shows only the path line, with round caps.
        /// </summary>
        private void Initialize()
        {
            IsPointsVisible = false;
            IsAreasVisible = false;

            IsPathVisible = true;
            IsPathPointsVisible = false;
            IsPathLineVisible = true;
            PathLineStrokeCap = SKStrokeCap.Round;

            // Korean or Japanese UI cultures copy an embedded bold font to a cache file and keep
            // its path. Other cultures leave specificFontFile null.
            var twoletterISOLanguageName  = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (twoletterISOLanguageName.Equals("ko", StringComparison.CurrentCultureIgnoreCase))
            {
                specificFontFile = FFMpegHelper.CopyToCache("TeamReporter.App.Shared.Resources.SummaryModule.NotoSansKR-Bold.otf", "boldfont.ttf");
            }
            else if (twoletterISOLanguageName.Equals("ja", StringComparison.CurrentCultureIgnoreCase))
            {
                specificFontFile = FFMpegHelper.CopyToCache("TeamReporter.App.Shared.Resources.SummaryModule.NotoSansJP-Bold.otf", "boldfont.ttf");
            }
        }

        /// <summary>
        /// Loads the embedded shock icon SVG; the stream is disposed once SKSvg has loaded it.
        /// </summary>
        private void InitizlizeImage()
        {
            using (Stream stream = EmbeddedResourceHelper.GetEmbeddedResourceAsStream("SummaryModule.shock_chart_icon.svg"))
            {
                svgShockImage = new SKSvg();
                svgShockImage.Load(stream);
            }
        }

        /// <summary>
        /// Saves the canvas, moves the origin to middleY and flips y. It returns without restoring
        /// that state; DrawInitialAssessmentTimeLabel does the Restore.
        /// </summary>
        private void DrawInitialAssessmentBar(IChartDrawingContext drawingContext,  InitialAssessmentArea initialAssessmentArea,
            float middleY, float x0, float x1, float y0, float y1)
        {
            drawingContext.Canvas.Save();

            drawingContext.Canvas.Translate(0, (float)middleY);
            drawingContext.Canvas.Scale(1, -1);

            var rect = new SKRect(x0, y0, x1, y1);

            // A good assessment is a solid ColorGood rectangle; otherwise a hatched warning
            // rectangle.
            if (initialAssessmentArea.IsGood)
            {
                using (var paint = new SKPaint())
                {
                    paint.Style = SKPaintStyle.Fill;
                    paint.Color = SKColor.Parse( StyleHelper.GetColor("ColorGood").ToHex());
                    drawingContext.Canvas.DrawRect(rect, paint);
                }
            }
            else
            {
                using (var paint = new SKPaint())
                {
                    using (var stripePaint = new SKPaint())
                    {
                        // The inner Save and ClipRect keep the stripes inside the bar; the
                        // matching Restore removes only the clip and leaves the outer translate
                        // and flip.
                        drawingContext.Canvas.Save();
                        drawingContext.Canvas.ClipRect(rect, SKClipOperation.Intersect, true);

                        paint.Style = SKPaintStyle.Fill;
                        paint.Color = SKColor.Parse(StyleHelper.GetColor("ColorBadRectangleOnChart").ToHex());
                        drawingContext.Canvas.DrawRect(rect, paint);

                        stripePaint.Style = SKPaintStyle.Stroke;
                        stripePaint.Color = SKColor.Parse(StyleHelper.GetColor("ColorRectangleStripeOnChart").ToHex());
                        stripePaint.StrokeWidth = StripeWidth;

                        // Each stripe drops 40 along x over the 40-unit height, so it runs at 45
                        // degrees.
                        var diff = y1 - y0;

                        // Stripes start every 30 units. Starting points run past x1 by 100,
                        // because a stripe slants left by 40 and can still cross the bar's right
                        // end; the clip cuts off the overflow.
                        for (var i = x0; i < x1 + 100; i += HalfShockImageSize)
                        {
                            drawingContext.Canvas.DrawLine(new SKPoint(i, y0), new SKPoint(i - diff, y1), stripePaint);
                        }

                        drawingContext.Canvas.Restore();
                    }
                }
            }
        }

        /// <summary>
        /// Draws the duration above the bar's y0 edge on a gray background. It ends with the
        /// Restore that pairs with the Save in DrawInitialAssessmentBar.
        /// </summary>
        private void DrawInitialAssessmentTimeLabel(IChartDrawingContext drawingContext, InitialAssessmentArea initialAssessmentArea, float x0,
            float x1, float y0, float y1)
        {
           
            using (var paint = new SKPaint())
            {
                using (var backgroundPaint = new SKPaint())
                {
                    // Whole seconds, with halves rounded away from zero: 12.5 gives "13" followed
                    // by the localized seconds label.
                    var timeText = $"{Math.Round(initialAssessmentArea.DurationInSec, MidpointRounding.AwayFromZero)}{SummaryResource.SecondLabel}";

                    paint.Color = SKColor.Parse(StyleHelper.GetColor("ColorWhite").ToHex());
                    paint.IsAntialias = true;
                    paint.TextSize = TextSize;
                    paint.IsStroke = false;
                    paint.TextEncoding = SKTextEncoding.Utf8;

                    // A typeface loaded from the cached font file is disposed after drawing.
                    // Without a font file, the paint's default typeface is kept.
                    SKTypeface boldTypeface = null;
                    if (!string.IsNullOrEmpty(specificFontFile))
                    {
                        boldTypeface = SKTypeface.FromFile(specificFontFile);
                        paint.Typeface = boldTypeface;
                    }

                    var textWidth = paint.MeasureText(timeText);
                    var bounds = new SKRect();
                    paint.MeasureText(timeText, ref bounds);

                    // The background runs from x0 to the text's advance width, and extends
                    // bounds.Height beyond y0, on the side away from the bar.
                    var backgroundRectangle =
                        new SKRect(x0, y0 - bounds.Height, x0 + textWidth, y0);

                    backgroundPaint.Color = SKColor.Parse(StyleHelper.GetColor("ColorGrayBackground").ToHex());
                    backgroundPaint.Style = SKPaintStyle.Fill;

                    drawingContext.Canvas.DrawRect(backgroundRectangle, backgroundPaint);

                    drawingContext.Canvas.DrawText(timeText, x0 + 1f, y0 - 1, paint);

                    drawingContext.Canvas.Restore();

                    boldTypeface?.Dispose();
                }
            }
        }
       
    }
}
