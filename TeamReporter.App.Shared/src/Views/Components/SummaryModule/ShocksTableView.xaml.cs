/*
 * Code-behind for a content view whose layout comes entirely from its compiled XAML.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class ShocksTableView : ContentView
  {
    public ShocksTableView()
    {
      // Builds the XAML-declared child elements; without this call the view stays empty.
      InitializeComponent();
    }
  }
}
