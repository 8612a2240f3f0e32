namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// Adds the value range of the chart and the mapping of values to y positions.
    /// </summary>
    public interface IChartDrawingContext : IDrawingContext
    {
        double MinValue { get; }
        double MaxValue { get; }
        float MapValueToPosition(double value);
        float MapValueToVisiblePosition(double value);
        float MapValueToCapPosition(double value);
    }
}
