/*
 * Code-behind for a compiled XAML view that only loads its markup on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CompressionsView : BaseContentView
	{
		public CompressionsView()
		{
			// Builds the XAML-declared elements; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
