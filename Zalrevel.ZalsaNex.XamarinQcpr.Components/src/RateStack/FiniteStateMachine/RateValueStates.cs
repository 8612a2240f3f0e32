/*
 * Four states that place a rate value in the lower, middle or end section, or mark it inactive.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.FiniteStateMachine
{
    public enum RateValueStates
    {
        Inactive,
        AtLowerSection,
        AtMiddleSection,
        AtEndSection,
    }
}
