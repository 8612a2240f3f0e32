/*
 * Six states for the compression-stack state machine, from Initial through MovingSlide.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.FiniteStateMachine.Enums
{
    public enum CompressionStackState
    {
        Initial,
        Top,
        GoodRelease,
        Bottom,
        TooDeep,
        MovingSlide
    }
}
