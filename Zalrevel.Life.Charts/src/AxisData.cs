/*
 * Holds the axis points and areas. Once per paint it caches the subsets that a drawing context
 * reports as in view, and Axis reads those subsets for rendering. It can also find the earliest
 * and latest time across all points and bounded area ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zalrevel.Life.Charts.Abstractions.Axis;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Zalrevel.Life.Charts
{
    public class AxisData : IAxisData
    {
        public IList<IAxisPoint> Points { get; set; } = new List<IAxisPoint>();
        public IReadOnlyCollection<IAxisPoint> VisiblePoints { get; private set; } = new List<IAxisPoint>();
        public IList<IAxisArea> Areas { get; set; } = new List<IAxisArea>();
        public IReadOnlyCollection<IAxisArea> VisibleAreas { get; private set; } = new List<IAxisArea>();

        /// <summary>
        /// The visible collections are snapshots. Points or areas changed after this call are not
        /// reflected until it runs again.
        /// </summary>
        public void SetVisibleContext(IAxisDrawingContext drawingContext)
        {
            VisiblePoints = new ReadOnlyCollection<IAxisPoint>(Points.Where(point => drawingContext.IsInView(point.Position)).ToList());
            VisibleAreas = new ReadOnlyCollection<IAxisArea>(Areas.Where(area => drawingContext.IsInView(area.From, area.To)).ToList());
        }

        /// <summary>
        /// Example: a point at 10:00 and an area from 09:00 gives 09:00. With no points and only
        /// open-started areas the result is DateTime.MaxValue, so empty data yields a first time
        /// later than its last.
        /// </summary>
        public System.DateTime GetFirstDataTime()
        {
             var firstPoint =  Points.OrderBy(point => point.Position).FirstOrDefault();
             var firstArea = Areas.Where(area => System.DateTime.MinValue != area.From).OrderBy(area => area.From).FirstOrDefault();

            return new[]
            {
                firstArea?.From ?? System.DateTime.MaxValue,
                firstPoint?.Position ?? System.DateTime.MaxValue
            }.Min();
        }

        /// <summary>
        /// Mirrors GetFirstDataTime: a point at 10:00 and an area ending at 11:00 gives 11:00.
        /// Empty data gives DateTime.MinValue.
        /// </summary>
        public System.DateTime GetLastDataTime()
        {
            var lastPoint =  Points.OrderByDescending(point => point.Position).FirstOrDefault();
            var lastArea = Areas.Where(area => System.DateTime.MaxValue != area.To).OrderByDescending(area => area.To).FirstOrDefault();

            return new[]
            {
                lastArea?.To ?? System.DateTime.MinValue,
                lastPoint?.Position ?? System.DateTime.MinValue
            }.Max();
        }
    }
}
