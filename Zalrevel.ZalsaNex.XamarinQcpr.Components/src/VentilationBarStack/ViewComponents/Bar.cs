/*
 * Draws one ventilation bar as a rounded rectangle against the right side of its canvas. Its
 * height comes from the last value given to UpdateBarHeight, remapped against Limits.MaxLimit. The
 * horizontal slide is held in TranslationValue and applied on each paint, so the stack view moves
 * a bar by setting that value and repainting.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents.Abstractions;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents
{
    public class Bar : BaseSkCanvasView, IBarView
    {
        private SKColor _color = SKColor.Parse("#419D55");
        private float _heightProgress;
        /// <summary>
        /// Fraction of the canvas width the bar occupies; the corner radius is CornerBarRadius of
        /// that width.
        /// </summary>
        private const float BarWithRatio = 0.26666668f;
        private const float CornerBarRadius = 0.125f;
        
        public double TranslationValue { get; set; }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            // Reapplying the stored offset here keeps the bar where the stack view placed it
            // across repaints and resizes.
            TranslationX = TranslationValue;
            Canvas.Clear();
            var roundRect = new SKRoundRect();
            // Limits must be set before the first paint, since MaxLimit is read here.
            RemapEquation = MathUtils.CalculateTrendCurve(0, Limits.MaxLimit, (Info.Height * 0.01), Info.Height);
            
            var progressHeight = (_heightProgress * RemapEquation.Item2) + RemapEquation.Item1;
            var progressRect = new SKPoint
            {
                X = BarWithRatio * Info.Width,
                Y = (float)progressHeight
            };

            // The rect starts at 99% of the height, aligned to the right side, and its size is the
            // remapped progress. Example: a 300 px wide canvas gives an 80 px bar starting at x
            // 220, with a 10 px radius.
            var rect = new SKRect
            {
                Location = new SKPoint(Info.Width - Info.Width * BarWithRatio, (float) (Info.Height - (Info.Height * 0.01))),
                Size = new SKSize(progressRect)
            };

            var corners = CornerBarRadius * progressRect.X;
            // The left, top and right radii are set to corners, and the bottom radius is 0.
            roundRect.SetNinePatch(rect, corners, corners, corners, 0);
            
            using (var barPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
                Color = _color
            })
            {
                Canvas.DrawRoundRect(roundRect, barPaint);
            }
            roundRect.Dispose();
        }

        public void UpdateBarHeight(double value)
        {
            // Stored negated; the paint remap turns it into the rect height.
            _heightProgress = (float) -value;
            InvalidateSurface();
        }

        public void SetBarColor(SKColor color)
        {
            _color = color;
            InvalidateSurface();
        }
        
        /// <summary>
        /// Copies height and colour from another bar; a null source leaves this bar unchanged, but
        /// it is still repainted.
        /// </summary>
        public void Duplicate(Bar bar)
        {
            if (bar != null)
            {
                _heightProgress = bar._heightProgress;
                _color = bar._color;
            }
            InvalidateSurface();
        }
    }
}
