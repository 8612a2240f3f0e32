/*
 * Four rate-stack display states: inactive, top, bottom and middle.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.FiniteStateMachine
{
    public enum RateStackStates
    {
        Inactive,
        Top,
        Bottom,
        Middle,   
    }
}
