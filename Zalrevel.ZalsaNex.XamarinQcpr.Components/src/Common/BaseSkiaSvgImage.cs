/*
 * Draws an SVG embedded resource on a SkiaSharp canvas view, scaled and placed by the Aspect,
 * VerticalAlignment and HorizontalAlignment properties. Subclasses call LoadImage with a manifest
 * resource name; it parses the SVG into a picture and requests a repaint. OnPaintSurface then
 * clears the canvas, moves the origin to the view centre, scales, shifts by the alignment offset
 * and draws the picture. When the protected DrawMask flag is set, the picture is drawn through a
 * paint that carries a green drop-shadow filter.
 */
using System;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    public class BaseSkiaSvgImage : SKCanvasView
    {
        /// <summary>
        /// Stays null until a resource has loaded; while it is null, painting only clears the
        /// canvas.
        /// </summary>
        private SKPicture _svgPicture;
        protected bool DrawMask = false;

        protected void LoadImage(string resourceId)
        {
            // Cleared first, so if parsing throws, the previous picture is no longer drawn.
            _svgPicture = null;
            var assembly = GetType().Assembly; 
            using (var stream = assembly.GetManifestResourceStream(resourceId))
            {
                var svg = new SKSvg();
                svg.Load(stream);
                _svgPicture = svg.Picture;
                 
                InvalidateSurface();
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            var info = e.Info;

            canvas.Clear();

            if (_svgPicture == null)
            {
                return;
            }
            
            // The origin moves to the view centre before scaling, so the translations below are
            // measured in picture units from that centre.
            canvas.Translate(info.Width / 2f, info.Height / 2f);
            
            var imageSize = _svgPicture.CullRect;

            var scale = GetScaleFactor(imageSize, info);
            canvas.Scale(scale);

            var xTranslation = GetXTranslation(imageSize, info);
            var yTranslation = GetYTranslation(imageSize, info);
            canvas.Translate(xTranslation, yTranslation);

            var paint = new SKPaint()
            {
                IsAntialias = true,
                ImageFilter = SKImageFilter.CreateDropShadow(0,0, 3, 6, SKColor.Parse("#37A851"))
            };
            if (DrawMask)
            {
                canvas.DrawPicture(_svgPicture,paint);    
            }
            else
            {
                canvas.DrawPicture(_svgPicture);
            }
            
            paint.Dispose();
        }

        private float GetScaleFactor(SKRect imageSize, SKImageInfo viewSize)
        {
            float scale;
            switch (Aspect)
            {
                case Aspect.Fill:
                    throw new Exception("Does not support Fill: TODO");
                case Aspect.AspectFit:
                    // The smaller of the two axis ratios is used so the whole picture fits; e.g. a
                    // 100x200 picture in a 300x300 view scales by 1.5.
                    scale = Math.Min(viewSize.Width / imageSize.Width, viewSize.Height / imageSize.Height);
                    break;
                case Aspect.AspectFill:
                    // The larger of the two axis ratios is used so the view is covered and the other
                    // side overflows; e.g. 200x100 in 300x300 scales by 3.
                    scale = Math.Max(viewSize.Width / imageSize.Width, viewSize.Height / imageSize.Height);
                    break;

                default:
                    throw new Exception("Does not support Fill: TODO");
            }

            return scale;
        }

        private float GetYTranslation(SKRect bounds, SKImageInfo info)
        {
            float yTranslation;
            switch (VerticalAlignment)
            {
                case LayoutAlignment.Start:
                    // Places the picture's top edge at the view's top: go half the view height up
                    // in picture units, then subtract bounds.Top. E.g. view height 300, scale 1.5
                    // and Top 0 give -100.
                    yTranslation = -info.Height / 2f / GetScaleFactor(bounds, info) - bounds.Top;
                    break;
                case LayoutAlignment.End:
                    yTranslation = info.Height / 2f / GetScaleFactor(bounds, info) - bounds.Bottom;
                    break;
                default:
                    // Center and Fill both put the picture's midpoint at the view centre.
                    yTranslation = -bounds.MidY;
                    break;
            }
            return yTranslation;
        }

        private float GetXTranslation(SKRect bounds, SKImageInfo info)
        {
            float xTranslation;
            switch (HorizontalAlignment)
            {
                case LayoutAlignment.Start:
                    // Same as the vertical case, applied along the x axis with Left and Right.
                    xTranslation = -info.Width / 2f / GetScaleFactor(bounds, info) - bounds.Left;
                    break;
                case LayoutAlignment.End:
                    xTranslation = info.Width / 2f / GetScaleFactor(bounds, info) - bounds.Right;
                    break;
                default:
                    xTranslation = -bounds.MidX;
                    break;
            }
            return xTranslation;
        }

        /// <summary>
        /// Defaults to AspectFill; Fill or any other value makes painting throw.
        /// </summary>
        public Aspect Aspect { get; set; } = Aspect.AspectFill;
        public LayoutAlignment VerticalAlignment { get; set; } = LayoutAlignment.Center;
        public LayoutAlignment HorizontalAlignment { get; set; } = LayoutAlignment.Center;
    }
}
