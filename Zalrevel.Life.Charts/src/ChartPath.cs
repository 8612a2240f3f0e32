using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace Zalrevel.Life.Charts
{
    /// <summary>
    /// Points of one line, added in time order.
    /// </summary>
    public class ChartPath : IChartPath
    {
        public IList<IChartPoint> Points { get; set; } = new List<IChartPoint>();
        public IReadOnlyCollection<IChartPoint> VisiblePoints { get; private set; } = new List<IChartPoint>();

        public void Add(IChartPoint point)
        {
            Points.Add(point);
        }

        /// <summary>
        /// Keeps each point whose segments reach into the view, so the first point outside each
        /// edge stays too and the line runs on to the border.
        /// </summary>
        public void SetVisibleContext(IChartDrawingContext drawingContext)
        {
            var visiblePoints = new List<IChartPoint>();
            for (var i = 0; i < Points.Count; i++)
            {
                var previous = Points[i > 0 ? i - 1 : i].Position;
                var next = Points[i < Points.Count - 1 ? i + 1 : i].Position;
                if (drawingContext.IsInView(previous, next))
                    visiblePoints.Add(Points[i]);
            }

            VisiblePoints = new ReadOnlyCollection<IChartPoint>(visiblePoints);
        }
    }
}
