using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    /// <summary>
    /// An entry with a border of its own colour and width, which the validation behaviours set,
    /// the validation result for the page's triggers, and a placeholder font of its own.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(CustomEntry), false);

        public static readonly BindableProperty IsExceptionMessageVisibleProperty =
            BindableProperty.Create(nameof(IsExceptionMessageVisible), typeof(bool), typeof(CustomEntry), false);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CustomEntry), Color.Default);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(CustomEntry), 1d);

        public static readonly BindableProperty PlaceholderFontFamilyProperty =
            BindableProperty.Create(nameof(PlaceholderFontFamily), typeof(string), typeof(CustomEntry), null);

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>
        /// Whether the page shows the entry's error message under it.
        /// </summary>
        public bool IsExceptionMessageVisible
        {
            get => (bool)GetValue(IsExceptionMessageVisibleProperty);
            set => SetValue(IsExceptionMessageVisibleProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>
        /// The placeholder's own font, which the platform renderer applies; the global style sets
        /// an italic one.
        /// </summary>
        public string PlaceholderFontFamily
        {
            get => (string)GetValue(PlaceholderFontFamilyProperty);
            set => SetValue(PlaceholderFontFamilyProperty, value);
        }
    }
}
