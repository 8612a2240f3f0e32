/*
 * A Skia SVG image that loads the bad hand-position icon as soon as it is constructed.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.ViewComponents
{
    public class BadHandPositionPlacement : BaseSkiaSvgImage
    {
        public BadHandPositionPlacement()
        {
            LoadImage("hand_position_bad_icon.svg");
        }
    }
}
