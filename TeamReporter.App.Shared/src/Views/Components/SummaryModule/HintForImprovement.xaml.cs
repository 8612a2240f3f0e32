/*
 * Backs a compiled XAML content view whose layout lives entirely in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HintForImprovement : ContentView
    {
        /// <summary>
        /// InitializeComponent builds the children defined in the XAML; without it the view stays
        /// empty.
        /// </summary>
        public HintForImprovement() { InitializeComponent (); }
    }
}
