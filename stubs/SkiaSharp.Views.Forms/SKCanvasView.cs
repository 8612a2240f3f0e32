// Stand-in of SkiaSharp.Views.Forms.SKCanvasView: there is no native view here, so each
// invalidation paints into an offscreen SKSurface of the view's size.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        private SKSurface surface;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>
        /// Paints at once on the calling thread; a view that has no size yet is not painted.
        /// </summary>
        public void InvalidateSurface()
        {
            var width = (int)Math.Ceiling(Width);
            var height = (int)Math.Ceiling(Height);
            if (width <= 0 || height <= 0)
                return;

            var info = new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Premul);
            var newSurface = SKSurface.Create(info);
            OnPaintSurface(new SKPaintSurfaceEventArgs(newSurface, info));
            var old = surface;
            surface = newSurface;
            old?.Dispose();
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        /// <summary>
        /// What the last paint left on the offscreen surface (the stand-in's screen), or null
        /// before the first paint.
        /// </summary>
        public SKImage Snapshot()
        {
            return surface?.Snapshot();
        }
    }
}
