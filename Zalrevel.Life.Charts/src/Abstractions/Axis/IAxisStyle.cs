using System;

namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// The renderers an axis calls for its areas, its bar and its points; a null one is skipped.
    /// </summary>
    public interface IAxisStyle
    {
        Action<IAxisDrawingContext> AxisRenderer { get; }
        Action<IAxisDrawingContext, IAxisArea> AxisAreaRenderer { get; }
        Action<IAxisDrawingContext, IAxisPoint> AxisPointRenderer { get; }
    }
}
