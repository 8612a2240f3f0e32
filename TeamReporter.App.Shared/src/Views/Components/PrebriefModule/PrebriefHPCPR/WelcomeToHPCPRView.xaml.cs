/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML loaded at
 * construction.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.PrebriefModule.PrebriefHPCPR
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeToHPCPRView : ContentView
    {
        public WelcomeToHPCPRView()
        {
            // Builds the XAML-declared elements; named elements stay unset until this call
            // returns.
            InitializeComponent();
        }
    }
}
