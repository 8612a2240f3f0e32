/*
 * Code-behind for a XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.WelcomeModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselItemView
    {
        public CarouselItemView()
        {
            // Builds the elements declared in the paired XAML; named children are null before this
            // runs.
            InitializeComponent();
        }
    }
}
