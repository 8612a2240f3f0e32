namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.ViewComponents.Abstractions
{
    /// <summary>
    /// Marks the canvas views of the ventilation stack.
    /// </summary>
    public interface IBaseSKCanvasView
    {
    }
}
