/*
 * Code-behind whose only work is building its XAML-declared layout.
 */
namespace TeamReporter.App.Shared.Views.Components.Common
{
    public partial class NoInternetConnectionView : BaseContentView
    {
        public NoInternetConnectionView()
        {
            // Creates the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
