using System;

namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// A mark on the axis, placed by its time alone.
    /// </summary>
    public interface IAxisPoint
    {
        DateTime Position { get; }
    }
}
