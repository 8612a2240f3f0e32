/*
 * Code-behind for a XAML page whose generic base is typed on AdjustTrainingSettingsViewModel; its
 * constructor only loads the compiled markup.
 */
using TeamReporter.App.Shared.ViewModels.ProfileModule;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.ProfileModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdjustTrainingSettingsPage : BaseContentPage<AdjustTrainingSettingsViewModel>
    {
        public AdjustTrainingSettingsPage()
        {
            // Builds the controls declared in the paired XAML file; without this call the page
            // stays empty.
            InitializeComponent();
        }
    }
}
