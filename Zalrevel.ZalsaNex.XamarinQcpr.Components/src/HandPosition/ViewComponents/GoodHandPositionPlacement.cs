/*
 * A Skia SVG image that loads the good hand-position icon as soon as it is constructed.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.ViewComponents
{
    public class GoodHandPositionPlacement : BaseSkiaSvgImage
    {
        public GoodHandPositionPlacement()
        {
            LoadImage("hand_position_good_icon.svg");
        }
    }
}
