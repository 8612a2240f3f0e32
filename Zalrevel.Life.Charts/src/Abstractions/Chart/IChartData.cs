using System.Collections.Generic;

namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// Points, paths and areas of a chart, and the ones the last SetVisibleContext found in view.
    /// </summary>
    public interface IChartData
    {
        IList<IChartPoint> Points { get; set; }
        IReadOnlyCollection<IChartPoint> VisiblePoints { get; }
        IList<IChartPath> Paths { get; set; }
        IReadOnlyCollection<IChartPath> VisiblePaths { get; }
        IList<IChartArea> Areas { get; set; }
        IReadOnlyCollection<IChartArea> VisibleAreas { get; }
        void SetVisibleContext(IChartDrawingContext drawingContext);
    }
}
