/*
 * Pairs a controller that receives a good-or-bad hand position with a view that shows good and bad
 * indicators.
 */
namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.Abstractions
{
    
    public interface IHandPositionController
    {
        void OnHandPositionReceived(bool isGood);
    }
    
    public interface IHandPositionStackView
    {
        void ShowGoodHandPosition(bool isVisible);
        void ShowBadHandPosition(bool isVisible);
    }
}
