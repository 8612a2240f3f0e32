using Zalrevel.Life.Charts;
using Zalrevel.Life.Charts.Abstractions.Chart;

namespace TeamReporter.App.Shared.Extensions
{
    public static class ChartPathExtensions
    {
        /// <summary>
        /// Adds the point where its time belongs, so the path stays in time order even when a
        /// point comes earlier than the last one.
        /// </summary>
        public static void SafeAdd(this ChartPath path, IChartPoint point)
        {
            var index = path.Points.Count;
            while (index > 0 && path.Points[index - 1].Position > point.Position)
                index--;

            path.Points.Insert(index, point);
        }
    }
}
