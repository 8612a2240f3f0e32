using System;
using SkiaSharp;

namespace Zalrevel.Life.Charts.Abstractions
{
    /// <summary>
    /// One paint pass: the window in time, the canvas and the mapping of times to x positions.
    /// </summary>
    public interface IDrawingContext
    {
        DateTime From { get; }
        DateTime To { get; }
        SKCanvas Canvas { get; }
        SKRect DrawingRect { get; }
        float MapValueToPosition(DateTime value);
        float MapValueToVisiblePosition(DateTime value);
        float MapValueToCapPosition(DateTime value);
        bool IsInView(DateTime value);
        bool IsInView(DateTime value1, DateTime value2);
    }
}
