namespace Zalrevel.Life.Charts.Abstractions
{
    /// <summary>
    /// A view that a synchronisation context redraws when its window moves.
    /// </summary>
    public interface ICanvas
    {
        void Refresh();
    }
}
