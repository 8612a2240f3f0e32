using Xamarin.Forms;

namespace TeamReporter.App.Shared.Helpers
{
    public static class StyleHelper
    {
        /// <summary>
        /// A colour of the application's dictionaries by its key, e.g. "ColorGood".
        /// </summary>
        public static Color GetColor(string key)
        {
            return Application.Current.Resources.TryGetValue(key, out var value) && value is Color color
                ? color
                : Color.Default;
        }

        /// <summary>
        /// The Lato family of a weight ("Light", "Regular", "Bold", ...), named as the style
        /// dictionaries name it on each platform.
        /// </summary>
        public static string GetFontFamily(string weight)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return $"Lato-{weight}.ttf#Lato-{weight}";
                case Device.iOS:
                    return $"Lato-{weight}";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The width the view asks for within its parent's size, for relative layout constraints
        /// that run before the view has been laid out.
        /// </summary>
        public static double GetActualRelativeWidth(this VisualElement parent, VisualElement view)
        {
            return view.Measure(parent.Width, parent.Height).Request.Width;
        }

        public static double GetActualRelativeHeight(this VisualElement parent, VisualElement view)
        {
            return view.Measure(parent.Width, parent.Height).Request.Height;
        }
    }
}
