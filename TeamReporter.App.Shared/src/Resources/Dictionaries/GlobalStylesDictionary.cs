/*
 * Code-behind for a resource dictionary whose entries come from its compiled companion XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Resources.Dictionaries
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalStylesDictionary : ResourceDictionary
    {
        public GlobalStylesDictionary()
        {
            // Loads the XAML-declared entries into this dictionary; without this call it stays
            // empty.
            InitializeComponent();
        }
    }
}
