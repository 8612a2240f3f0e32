/*
 * Paints the guide behind the bars: two thin horizontal lines at the LowerLimit and UpperLimit
 * heights, narrow side bands between them, and a base line at the level of a zero value. Values
 * become y positions through the pair from MathUtils.CalculateTrendCurve, applied as y = value *
 * Item2 + Item1. That pair is recomputed on every paint from Limits.MaxLimit and the canvas
 * height.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents.Abstractions;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents
{
    public class Background : BaseSkCanvasView, IBackgroundView
    {
        private SKColor _limitsColor = SKColor.Parse("#800079BD");
        private readonly SKColor _frameColor = SKColor.Parse("#949494");
        private readonly SKColor _bottomLine = SKColor.Parse("#519DBD");
        private readonly SKColor _lateralBandColor = SKColor.Parse("#37A851");
        private readonly SKColor _backgroundColor = SKColors.Transparent;
        
        public void SetLimitsColor(SKColor color)
        {
            _limitsColor = color;
        }
        
        /// <summary>
        /// Clears to transparent before the Limits check, so with no Limits the canvas is left
        /// empty.
        /// </summary>
        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);
            Info = e.Info;
            Canvas.Clear(_backgroundColor);
            
            if (Limits == null)
                return;

            RemapEquation = MathUtils.CalculateTrendCurve(0, Limits.MaxLimit, Info.Height, 0);
                
            // Holds the y of LowerLimit, while softLimitProvider holds the y of UpperLimit.
            var upperLimitProvider = (float) (Limits.LowerLimit * RemapEquation.Item2 + RemapEquation.Item1);
            var softLimitProvider = (float) (Limits.UpperLimit * RemapEquation.Item2 + RemapEquation.Item1) ;
            
            var framePaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _frameColor,
                IsAntialias = true
            };
                
            var bandedPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _lateralBandColor,
                IsAntialias = true
            };
            
            var bottomPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = _bottomLine,
                IsAntialias = true
            };
            
            // Limit lines are 0.5% of the height thick, and the side bands are 2.5% of the width
            // wide, spanning from the LowerLimit y to the UpperLimit y. The base line is 1% of the
            // height and ends at Item1, the y of a zero value. Example: a 400 px tall canvas gives
            // 2 px limit lines and a 4 px base line.
            var upperLimit = SKRect.Create(0, softLimitProvider, Info.Width, (float)(0.005 * Info.Height));
            var lowerLimit = SKRect.Create(0, upperLimitProvider, Info.Width, (float) (0.005 * Info.Height));
            var leftLimit = SKRect.Create(0, upperLimitProvider, (float) (0.025 * Info.Width), softLimitProvider - upperLimitProvider);
            var rightLimit = SKRect.Create(Info.Width - (float) (0.025 * Info.Width), upperLimitProvider, (float) (0.025 * Info.Width), softLimitProvider - upperLimitProvider);
            var bottomRect = SKRect.Create(0, (float)RemapEquation.Item1 -(float) ( 0.01 * Info.Height), Info.Width, (float) (0.01 * Info.Height));
            // Bands and the base line are drawn first, so the grey limit lines sit on top of them.
            Canvas.DrawRect(leftLimit,bandedPaint);
            Canvas.DrawRect(rightLimit,bandedPaint);
            Canvas.DrawRect(bottomRect,bottomPaint);
            Canvas.DrawRect(upperLimit,framePaint);
            Canvas.DrawRect(lowerLimit,framePaint);
            framePaint.Dispose();
            bandedPaint.Dispose();
            bottomPaint.Dispose();
        }
    }
}
