using System;

namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// A box spanning From..To in time and Min..Max in value.
    /// </summary>
    public interface IChartArea
    {
        DateTime From { get; }
        DateTime To { get; }
        double Min { get; }
        double Max { get; }
    }
}
