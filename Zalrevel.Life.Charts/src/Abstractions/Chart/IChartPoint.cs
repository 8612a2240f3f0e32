using System;

namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    public interface IChartPoint
    {
        /// <summary>
        /// Position places the point in time, and Value places it in the chart's value range.
        /// </summary>
        DateTime Position { get; }
        double Value { get; }
    }
}
