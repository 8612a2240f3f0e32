using System;
using Zalrevel.Life.Charts.Abstractions;
using Zalrevel.Life.Charts.Helpers;
using SkiaSharp;
using SkiaSharp.Views.Forms;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Snapshot of one paint pass: From, To and the surface are copied once, so all mapping during
    /// a draw uses the same window even if the context moves meanwhile.
    /// </summary>
    public abstract class DrawingContext : IDrawingContext
    {
        protected DrawingContext(ICanvasSynchronisationContext canvasSynchronisationContext, SKPaintSurfaceEventArgs e)
        {
            From = canvasSynchronisationContext.From;
            To = canvasSynchronisationContext.To;
            Info = e.Info;
            Canvas = e.Surface.Canvas;
            DrawingRect = new SKRect(e.Info.Rect.Left, e.Info.Rect.Top, e.Info.Rect.Right, e.Info.Rect.Bottom);
        }

        /// <summary>
        /// The time that corresponds to the left border of the canvas
        /// </summary>
        public DateTime From { get; }

        /// <summary>
        /// The time that corresponds to the right border of the canvas
        /// </summary>
        public DateTime To { get; }

        /// <summary>
        /// Uses the absolute distance, so the span stays positive even if From is later than To.
        /// </summary>
        public TimeSpan HorizontalSpan => MathHelper.Max(From, To) - MathHelper.Min(From, To);

        public SKImageInfo Info { get; }

        public SKCanvas Canvas { get; }

        public SKRect DrawingRect { get; }

        public TimeSpan MapDistanceToTimeSpan(float distance)
        {
            // Direction is dropped; a negative drag gives the same positive span. Example: 15.4 s
            // over 1000 px, 100 px => 1.54 s.
            return TimeSpan.FromTicks((long) ((HorizontalSpan.Ticks / DrawingRect.Width) * Math.Abs(distance)));
        }

        public float MapValueToDistance(TimeSpan value)
        {
            // A zero span divides by zero and yields infinity or NaN positions.
            var factor = DrawingRect.Width / HorizontalSpan.Ticks;
            return value.Ticks * factor;
        }

        // Map the given value to the corresponding horizontal position
        public float MapValueToPosition(DateTime value)
        {
            // value.GetPercentage(min, max) => *percentage of* value is between min and max
            // value = max => 1f * width
            // value = min => 0f * width
            return (float)(MathHelper.GetPercentage(From, To, value) * DrawingRect.Width);
        }

        /// <summary>
        /// Maps the given value to the corresponding horizontal position but returns double.NaN the value is outside of the visible screen
        /// </summary>
        public float MapValueToVisiblePosition(DateTime value)
        {
            // Below 0 is left of the canvas, above 1 is right of it; NaN makes callers' drawing of
            // that point fail visibly instead of clamping.
            var percentage = MathHelper.GetPercentage(From, To, value);
            if (percentage > 1 || percentage < 0)
                percentage = double.NaN;
            return (float)(percentage * DrawingRect.Width);
        }

        /// <summary>
        /// Maps the given value to the corresponding horizontal position but caps the position to the visibile screen
        /// </summary>
        public float MapValueToCapPosition(DateTime value)
        {
            // Clamping pins off-screen times to the nearest border, e.g. a time before From maps
            // to 0.
            var percentage = MathHelper.GetPercentage(From, To, value);
            if (percentage > 1)
                percentage = 1;
            if (percentage < 0)
                percentage = 0;
            return (float) (percentage * DrawingRect.Width);
        }

        public bool IsInView(DateTime value)
        {
            return value.IsBetween(From, To, true);
        }

        /// <summary>
        /// True unless both values lie entirely on the same side of the window, so a segment
        /// crossing the whole window still counts as in view.
        /// </summary>
        public bool IsInView(DateTime value1, DateTime value2)
        {
            // value1          value2            From               To
            if (value1 > From && value1 > To && value2 > From && value2 > To)
                return false;
            // From            To                value1            value2
            if (value1 < From && value1 < To && value2 < From && value2 < To)
                return false;
            return true;
        }
    }
}
