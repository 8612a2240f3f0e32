using System;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Default style with every renderer null, so a chart using it paints nothing.
    /// </summary>
    public class EmptyChartStyle : IChartStyle
    {
        public Action<IChartDrawingContext> ChartRenderer => null;
        public Action<IChartDrawingContext, IChartArea> ChartAreaRenderer => null;
        public Action<IChartDrawingContext, IChartPath> ChartPathRenderer => null;
        public Action<IChartDrawingContext, IChartPoint> ChartPointRenderer => null;
    }
}
