namespace Zalrevel.Life.Charts.Abstractions.Chart
{
    /// <summary>
    /// A canvas whose values run from MinValue at the bottom to MaxValue at the top.
    /// </summary>
    public interface IChart : ICanvas
    {
        double MinValue { get; }
        double MaxValue { get; }
    }
}
