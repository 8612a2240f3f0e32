/*
 * Code-behind for a Xamarin.Forms resource dictionary whose XAML is compiled at build time.
 */
namespace TeamReporter.App.Shared.Resources.Dictionaries
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ColorsStyleDictionary : global::Xamarin.Forms.ResourceDictionary
    {
        /// <summary>
        /// InitializeComponent loads the XAML entries into each new instance.
        /// </summary>
        public ColorsStyleDictionary() => InitializeComponent();
    }
}
