/*
 * Draws a one-unit-high light gray line that fills the available width and sits at the bottom of
 * its slot.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class Separator : BoxView
    {
        private const string BgColor = "#e5e5e5";

        public Separator()
        {
            BackgroundColor = Color.FromHex(BgColor);
            HeightRequest = 1;
            VerticalOptions = LayoutOptions.End;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }
    }
}
