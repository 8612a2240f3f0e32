/*
 * Typed helper that casts BindableObject.GetValue's result to the requested type.
 */
using Xamarin.Forms;

namespace Zalrevel.Life.Charts.Helpers
{
    public static class BindableObjectExtensions
    {
        public static T GetValue<T>(this BindableObject bindable, BindableProperty bindableProperty) =>
            (T) bindable.GetValue(bindableProperty);
    }
}
