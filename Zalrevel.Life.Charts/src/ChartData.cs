using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace Zalrevel.Life.Charts
{
    public class ChartData : IChartData
    {
        public IList<IChartPoint> Points { get; set; } = new List<IChartPoint>();
        public IReadOnlyCollection<IChartPoint> VisiblePoints { get; private set; } = new List<IChartPoint>();
        public IList<IChartPath> Paths { get; set; } = new List<IChartPath>();
        public IReadOnlyCollection<IChartPath> VisiblePaths { get; private set; } = new List<IChartPath>();
        public IList<IChartArea> Areas { get; set; } = new List<IChartArea>();
        public IReadOnlyCollection<IChartArea> VisibleAreas { get; private set; } = new List<IChartArea>();

        /// <summary>
        /// Recomputes which points, paths and areas fall in the current view; as in AxisData the
        /// results are snapshots, so later edits do not change what this paint draws.
        /// </summary>
        public void SetVisibleContext(IChartDrawingContext drawingContext)
        {
            VisiblePoints = new ReadOnlyCollection<IChartPoint>(Points.Where(point => drawingContext.IsInView(point.Position)).ToList());
            VisibleAreas = new ReadOnlyCollection<IChartArea>(Areas.Where(area => drawingContext.IsInView(area.From, area.To)).ToList());

            foreach (var path in Paths)
                path.SetVisibleContext(drawingContext);
            VisiblePaths = new ReadOnlyCollection<IChartPath>(Paths.Where(path => path.VisiblePoints.Count > 0).ToList());
        }
    }
}
