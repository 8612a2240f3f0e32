using Xamarin.Forms;

namespace Zalrevel.Life
{
    public static class XamarinFormsBindableObjectExtensions
    {
        public static T GetValue<T>(this BindableObject bindable, BindableProperty bindableProperty)
        {
            // The cast throws if the stored value cannot be converted to T.
            return (T)bindable.GetValue(bindableProperty);
        }
    }
}
