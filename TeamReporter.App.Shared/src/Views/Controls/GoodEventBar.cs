/*
 * A shape stretched to fill its bounds and filled with the main page's ColorGood resource, which
 * is read when the bar is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class GoodEventBar : Shape
    {
        public GoodEventBar()
        {
            Aspect = Stretch.Fill;
            Fill = new SolidColorBrush((Color)Application.Current.MainPage.Resources["ColorGood"]);
        }
    }
}
