/*
 * Three display states for the hand-position stack: inactive, bad or good.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.FiniteStateMachine
{
    public enum HandPositionStackStates
    {
        Inactive,
        Bad,
        Good
    }
}
