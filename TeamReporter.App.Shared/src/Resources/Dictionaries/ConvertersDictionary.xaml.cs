/*
 * Code-behind for a Xamarin.Forms resource dictionary whose XAML is compiled at build time.
 */
using TeamReporter.App.Shared.Converters;

namespace TeamReporter.App.Shared.Resources.Dictionaries
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ConvertersDictionary : global::Xamarin.Forms.ResourceDictionary
    {
        /// <summary>
        /// Its entries come from the XAML and are loaded when the instance is built.
        /// </summary>
        public ConvertersDictionary() => InitializeComponent();
    }
}
