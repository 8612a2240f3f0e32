// Stand-in of Sharpnado.Shades.Shade: one shadow, by colour, offset and opacity.
using Xamarin.Forms;

namespace Sharpnado.Shades
{
    public class Shade : BindableObject
    {
        public Color Color { get; set; } = Color.Black;
        public Point Offset { get; set; }
        public double Opacity { get; set; } = 0.24;
    }
}
