/*
 * Adapts the shared drawing context to the axis interface. The axis argument is accepted but not
 * stored, so all behaviour comes from the inherited base.
 */
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Zalrevel.Life.Charts.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.Life.Charts
{
    public class AxisDrawingContext : DrawingContext, IAxisDrawingContext
    {
        public AxisDrawingContext(IAxis axis, ICanvasSynchronisationContext canvasSynchronisationContext, SKPaintSurfaceEventArgs e) : base(canvasSynchronisationContext, e)
        {
        }
    }
}
