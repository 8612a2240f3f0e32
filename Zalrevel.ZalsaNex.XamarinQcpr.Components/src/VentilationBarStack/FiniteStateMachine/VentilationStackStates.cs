/*
 * Four ventilation-stack display states: initial, bottom, middle and top.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.FiniteStateMachine
{
    public enum VentilationStackStates
    {
        Initial,
        Bottom,
        Middle,
        Top
    }
}
