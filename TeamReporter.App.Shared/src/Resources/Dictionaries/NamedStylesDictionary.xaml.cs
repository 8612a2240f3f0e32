/*
 * Code-behind for a XAML file whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Resources.Dictionaries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NamedStylesDictionary
    {
        #region Constructors

        public NamedStylesDictionary()
        {
            // Applies the compiled markup to this instance; without this call its entries never
            // load.
            InitializeComponent();
        }

        #endregion
    }
}
