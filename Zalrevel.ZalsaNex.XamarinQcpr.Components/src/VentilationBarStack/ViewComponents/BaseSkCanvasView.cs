/*
 * Holds the drawing state shared by the ventilation canvases. Each paint stores the current canvas
 * and image info, which subclasses read after calling base.OnPaintSurface first, alongside Limits
 * and a remap pair they fill in themselves.
 */
using System;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents.Abstractions;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents
{
    public class BaseSkCanvasView : SKCanvasView, IBaseSKCanvasView
    {
        public ILimits Limits { get; set; }
        protected SKCanvas Canvas;
        protected SKImageInfo Info;
        protected Tuple<double, double> RemapEquation;
        
        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            Canvas = e.Surface.Canvas;
            Info = e.Info;
        }
    }
}
