// Stand-in of Sharpnado.Shades.SingleShadeExtension (XAML shades:SingleShade): a collection of one
// Shade with the given colour, offset and opacity.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sharpnado.Shades
{
    public class SingleShadeExtension : IMarkupExtension<ReadOnlyCollection<Shade>>
    {
        public Color Color { get; set; } = Color.Black;
        public Point Offset { get; set; }
        public double Opacity { get; set; } = 0.24;

        ReadOnlyCollection<Shade> IMarkupExtension<ReadOnlyCollection<Shade>>.ProvideValue(IServiceProvider serviceProvider)
            => new ReadOnlyCollection<Shade>(new[] { new Shade { Color = Color, Offset = Offset, Opacity = Opacity } });

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
            => ((IMarkupExtension<ReadOnlyCollection<Shade>>)this).ProvideValue(serviceProvider);
    }
}
