// Stand-in of IntelliAbb.Xamarin.Controls.Checkbox: Xamarin.Forms' CheckBox (IsChecked) with the
// library's look properties: fill and outline colours, outline width and shape.
using Xamarin.Forms;

namespace IntelliAbb.Xamarin.Controls
{
    public class Checkbox : CheckBox
    {
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(Checkbox), Color.Default);
        public static readonly BindableProperty OutlineColorProperty = BindableProperty.Create(nameof(OutlineColor), typeof(Color), typeof(Checkbox), Color.Default);
        public static readonly BindableProperty OutlineWidthProperty = BindableProperty.Create(nameof(OutlineWidth), typeof(float), typeof(Checkbox), 6f);
        public static readonly BindableProperty ShapeProperty = BindableProperty.Create(nameof(Shape), typeof(Shape), typeof(Checkbox), Shape.Circle);

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        public Color OutlineColor
        {
            get => (Color)GetValue(OutlineColorProperty);
            set => SetValue(OutlineColorProperty, value);
        }

        public float OutlineWidth
        {
            get => (float)GetValue(OutlineWidthProperty);
            set => SetValue(OutlineWidthProperty, value);
        }

        public Shape Shape
        {
            get => (Shape)GetValue(ShapeProperty);
            set => SetValue(ShapeProperty, value);
        }
    }
}
