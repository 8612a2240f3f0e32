using System;

namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// The renderers a chart calls for its grid, areas, paths and points; a null one is skipped.
    /// </summary>
    public interface IChartStyle
    {
        Action<IChartDrawingContext> ChartRenderer { get; }
        Action<IChartDrawingContext, IChartArea> ChartAreaRenderer { get; }
        Action<IChartDrawingContext, IChartPath> ChartPathRenderer { get; }
        Action<IChartDrawingContext, IChartPoint> ChartPointRenderer { get; }
    }
}
