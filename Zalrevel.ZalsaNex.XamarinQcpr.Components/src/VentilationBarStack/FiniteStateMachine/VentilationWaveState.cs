/*
 * Four states that place a ventilation wave in the lower, middle or top section, or mark it
 * inactive.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.VentilationBarStack.FiniteStateMachine
{
    public enum VentilationWaveState
    {
        Inactive,
        AtLowerSection,
        AtMiddleSection,
        AtTopSection,    
    }
}
