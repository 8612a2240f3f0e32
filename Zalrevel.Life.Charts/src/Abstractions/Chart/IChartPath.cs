using System.Collections.Generic;

namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// A line through points in time order; VisiblePoints are the ones the last SetVisibleContext
    /// kept for drawing.
    /// </summary>
    public interface IChartPath
    {
        IReadOnlyCollection<IChartPoint> VisiblePoints { get; }
        void Add(IChartPoint point);
        void SetVisibleContext(IChartDrawingContext drawingContext);
    }
}
