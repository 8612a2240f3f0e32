/*
 * Draws pause intervals as coloured blocks along a chart's time axis. Each block gets a seconds
 * label, and a shock pause also gets a split label and a vertical shock marker. The constructor
 * turns off every default axis element except areas. For Korean or Japanese UI cultures it also
 * caches a bold font, whose path is later used for the labels. For each area,
 * DefaultAxisAreaRenderer maps the start and end times to x positions and works out a vertical
 * band from the bar position. It then calls DrawRect for the block and DrawText for the labels on
 * top of it.
 */
using System;
using System.Globalization;
using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using SkiaSharp;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SummaryModule;

namespace TeamReporter.App.Shared.Models.SummaryModule.Charts.Styles
{
    public class PausesAxisStyle : XamlAxisStyle
    {
        private const float StripeWidth = 9;
        private const float ShockLineWidth = 4f;
        private const float TextSize = 40;
        /// <summary>
        /// Path of a cached font file used for label text. It is null when the UI language needs no
        /// special font, and the paint's default typeface is then used.
        /// </summary>
        private string specificFontFile;

        public PausesAxisStyle()
        {
            Initialize();
        }

        protected  override void DefaultAxisAreaRenderer(IAxisDrawingContext drawingContext, IAxisArea area)
        {
            if (!IsAreasVisible)
            {
                return;
            }
            // Areas of any other type are skipped without error, so only PauseAreaModel instances
            // are drawn.
            var pauseArea = area as PauseAreaModel;
            if (pauseArea == null)
            {
                return;
            }

            var x0 = drawingContext.MapValueToCapPosition(pauseArea.From);
            var x1 = drawingContext.MapValueToCapPosition(pauseArea.To);
            // A mapped start of 0 is treated as a start before the context's From. The time is
            // reflected about From and its mapped position negated, so the block begins left of
            // the origin by the same distance. For example, with From at 10:00:00 and a pause
            // starting at 09:59:50, the mirrored time 10:00:10 maps to some x, and x0 becomes -x.
            // Only x0 gets this handling here; x1 is used as mapped.
            if (x0 == 0)
            {
                DateTime from = drawingContext.From + (drawingContext.From - pauseArea.From);
                x0 = -drawingContext.MapValueToCapPosition(from);
            }

            var y0 = GetBarYPosition(drawingContext);
            var y1 = y0;
            // Half the bar stroke width, added together with AreaHeight to the band's extent.
            var pen = BarStrokeWidth / 2;

            // Middle extends the band down from the bar position. Left pins its top to 0 and
            // extends down. Right moves its top up and keeps its bottom at the bar position. Any
            // other value throws.
            switch (BarPosition)
            {
                case AxisBarPosition.Middle:
                    y1 += pen + AreaHeight;
                    break;
                case AxisBarPosition.Left:
                    y0 = 0;
                    y1 += pen + AreaHeight;
                    break;
                case AxisBarPosition.Right:
                    y0 -= pen + AreaHeight;

                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var height = drawingContext.DrawingRect.Height;

            // The block is drawn first so the label boxes from DrawText are painted over it.
            DrawRect(drawingContext, pauseArea, height, x0, x1, y0, y1);

            DrawText(drawingContext, pauseArea, x0, x1, y0, y1);
        }

        /// <summary>
        /// Hides points, scale labels, scale steps and the axis bar so only pause areas render. For
        /// Korean or Japanese it copies an embedded font to the cache file boldfont.ttf and keeps
        /// the returned path. Any other language leaves specificFontFile null.
        /// </summary>
        private void Initialize()
        {
            IsPointsVisible = false;
            IsScaleLabelVisible = false;
            IsScalePrimaryStepVisible = false;
            IsScaleSecondaryStepVisible = false;
            IsBarVisible = false;
            IsAreasVisible = true;
 
            string currentLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (currentLanguage.Equals("ko", StringComparison.CurrentCultureIgnoreCase))
            {
                specificFontFile = FFMpegHelper.CopyToCache(
                    "TeamReporter.App.Shared.Resources.SummaryModule.NotoSansKR-Bold.otf", "boldfont.ttf");
            }

            if (currentLanguage.Equals("ja", StringComparison.CurrentCultureIgnoreCase))
            {
                specificFontFile = FFMpegHelper.CopyToCache(
                    "TeamReporter.App.Shared.Resources.SummaryModule.NotoSansJP-Bold.otf", "boldfont.ttf");
            }
        }

        /// <summary>
        /// Fills the lower half of the full drawing height between x0 and x1. Good pauses get a
        /// solid good colour; others get a warning colour crossed by diagonal stripes.
        /// </summary>
        private void DrawRect(IAxisDrawingContext drawingContext, PauseAreaModel pauseArea, float height, float x0, float x1, float y0, float y1)
        {
            var rect = new SKRect(x0, height / 2, x1, height);

            if (pauseArea.IsGood)
            {
                using var paint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorGood").ToHex())
                };
                drawingContext.Canvas.DrawRect(rect, paint);
            }
            else
            {
                using var fillingPaint = new SKPaint
                {
                    Style = SKPaintStyle.Fill,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorWarning").ToHex())
                };
                using var stripesPaint = new SKPaint
                {
                    Style = SKPaintStyle.Stroke,
                    Color = SKColor.Parse(StyleHelper.GetColor("ColorRectangleStripeOnChart").ToHex()),
                    StrokeWidth = StripeWidth
                };

                // Save and clip so the stripes stay inside the block. The Restore below removes
                // the clip so later drawing is unaffected, so Save and Restore must stay paired.
                drawingContext.Canvas.Save();
                drawingContext.Canvas.ClipRect(rect, SKClipOperation.Intersect, true);

                drawingContext.Canvas.DrawRect(rect, fillingPaint);

                // Each stripe runs down-left at 45 degrees from (d, 0) to (d - height, height). It
                // therefore only enters the block, which starts at height/2, half a height to the
                // left of d. Running d to x1 + 100 in steps of 30 lets stripes that start right of
                // the block still cross its right part. For example, with height 200 the stripe at
                // d = x1 + 100 touches the block's top-right corner.
                for (var d = x0; d < x1 + 100; d += 30)
                {
                    drawingContext.Canvas.DrawLine(new SKPoint(d, 0),
                        new SKPoint(d - height, height),
                        stripesPaint);
                }

                drawingContext.Canvas.Restore();
            }
        }

        /// <summary>
        /// Draws gray label boxes with white text in the upper part of the band, from y0 to y1/2,
        /// with the baseline one unit above y1/2. A typeface is loaded from specificFontFile on
        /// every call and disposed at the end.
        /// </summary>
        private void DrawText(IAxisDrawingContext drawingContext, PauseAreaModel pauseArea, float x0, float x1, float y0,
            float y1)
        {
            using var textPaint = new SKPaint();
            using var rectPaint = new SKPaint();
            using var shockLinePaint = new SKPaint();
            textPaint.Color = SKColor.Parse(StyleHelper.GetColor("ColorWhite").ToHex());
            textPaint.IsAntialias = true;
            textPaint.TextSize = TextSize;
            textPaint.IsStroke = false;
            textPaint.TextEncoding = SKTextEncoding.Utf16;

            SKTypeface typeface = null;

            if (!string.IsNullOrEmpty(specificFontFile))
            {
                typeface = SKTypeface.FromFile(specificFontFile, 0);
                textPaint.Typeface = typeface;
            }

            rectPaint.Color = SKColor.Parse(StyleHelper.GetColor("ColorGrayBackground").ToHex());
            rectPaint.Style = SKPaintStyle.Fill;
            if (pauseArea.IsShockPause)
            {
                var preshockLabelText = $"{pauseArea.PreshockDurationInSec}{SummaryResource.SecondLabel}";
                var postshockLabelText = $"{pauseArea.PostshockDurationInSec}{SummaryResource.SecondLabel}";

                var shockTimeInChart = drawingContext.MapValueToCapPosition(pauseArea.ShockTime);
                // Uses the same mirroring as the block's start: a shock time that maps to 0 is
                // reflected about From and its position negated.
                if (shockTimeInChart == 0)
                {
                    DateTime shockTime = drawingContext.From + (drawingContext.From - pauseArea.ShockTime);
                    shockTimeInChart = -drawingContext.MapValueToCapPosition(shockTime);
                }
                var textWidth = textPaint.MeasureText(preshockLabelText);
                var textRect = new SKRect();
                textPaint.MeasureText(preshockLabelText, ref textRect);
                var left = x0;
                var right = x0 + textWidth;

                // The pre-shock box starts at x0 unless it would overrun the shock line. In that
                // case it is shifted left so its right edge sits on the line. For example, x0 =
                // 100, width 80 and shock at 150 give right = 180 > 150, so left becomes 70 and
                // right becomes 150.
                if (right > shockTimeInChart)
                {
                    left = x0 - (right - shockTimeInChart);
                    right = shockTimeInChart;
                }

                var rect = new SKRect(left, y0, right, y1 / 2);

                drawingContext.Canvas.DrawRect(rect, rectPaint);

                drawingContext.Canvas.DrawText(preshockLabelText, left +1, y1 / 2-1, textPaint);

                var textWidth2 = textPaint.MeasureText(postshockLabelText);
                var textRect2 = new SKRect();
                textPaint.MeasureText(postshockLabelText, ref textRect2);
                // The post-shock box starts at the shock line and extends right by its text width,
                // so the two labels meet at the marker.
                var rect2 = new SKRect(shockTimeInChart, y0, shockTimeInChart + textWidth2, y1 / 2);

                drawingContext.Canvas.DrawRect(rect2, rectPaint);

                drawingContext.Canvas.DrawText(postshockLabelText, shockTimeInChart + 3, y1 / 2-1, textPaint);

                shockLinePaint.Color = SKColor.Parse(StyleHelper.GetColor("ColorShockOnChart").ToHex());
                shockLinePaint.Style = SKPaintStyle.Stroke;
                shockLinePaint.StrokeWidth = ShockLineWidth;

                // The marker spans the full drawing height and is drawn after both labels, so it
                // lies on top of them.
                drawingContext.Canvas.DrawLine(new SKPoint(shockTimeInChart, 0),
                    new SKPoint(shockTimeInChart, drawingContext.DrawingRect.Height),
                    shockLinePaint);
            }
            else
            {
                // A pause without a shock gets a single box starting at x0, as wide as its text.
                var labelText = $"{pauseArea.DurationInSec}{SummaryResource.SecondLabel}";
                var textWidth = textPaint.MeasureText(labelText);
                var textRect = new SKRect();
                textPaint.MeasureText(labelText, ref textRect);
                
                var rect = new SKRect(x0, y0, x0 + textWidth, y1 / 2);

                drawingContext.Canvas.DrawRect(rect, rectPaint);

                drawingContext.Canvas.DrawText(labelText, x0+1, y1 / 2-1, textPaint);
            }

            typeface?.Dispose();
        }
    }
}
