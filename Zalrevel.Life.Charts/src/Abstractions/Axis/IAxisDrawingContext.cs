namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// Adds nothing to IDrawingContext; it only marks a context as drawing an axis.
    /// </summary>
    public interface IAxisDrawingContext : IDrawingContext
    {
    }
}
