using System.Collections.Generic;

namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// Points and areas of an axis, and the ones the last SetVisibleContext found in view.
    /// </summary>
    public interface IAxisData
    {
        IList<IAxisPoint> Points { get; set; }
        IReadOnlyCollection<IAxisPoint> VisiblePoints { get; }
        IList<IAxisArea> Areas { get; set; }
        IReadOnlyCollection<IAxisArea> VisibleAreas { get; }
        void SetVisibleContext(IAxisDrawingContext drawingContext);
    }
}
