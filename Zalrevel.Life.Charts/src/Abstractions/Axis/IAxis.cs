namespace Zalrevel.Life.Charts.Abstractions.Axis
{
    /// <summary>
    /// An axis is a canvas with no members of its own.
    /// </summary>
    public interface IAxis : ICanvas
    {
    }
}
