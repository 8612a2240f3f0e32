using System;

namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// A time span on the axis, bounded by From and To.
    /// </summary>
    public interface IAxisArea
    {
        DateTime From { get; }
        DateTime To { get; }
    }
}
