// Stand-in of IntelliAbb.Xamarin.Controls.Shape: the checkbox's outline shape.
namespace IntelliAbb.Xamarin.Controls
{
    public enum Shape
    {
        Circle,
        Rectangle
    }
}
