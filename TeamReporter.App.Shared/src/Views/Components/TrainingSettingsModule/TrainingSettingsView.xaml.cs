/*
 * Xamarin.Forms content view code-behind whose XAML is compiled at build time, typed with
 * TrainingSettingsViewModel for BaseContentView.
 */
using Xamarin.Forms.Xaml;

using TeamReporter.App.Shared.ViewModels.TrainingSettingsModule;

namespace TeamReporter.App.Shared.Views.Components.TrainingSettingsModule {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingSettingsView:BaseContentView<TrainingSettingsViewModel> {

    	public TrainingSettingsView()
    	{
    		// Builds the compiled XAML layout, so named elements exist only after this call.
    		InitializeComponent();
    	}
    }
}
