/*
 * Shows a compression percentage as text in a Xamarin.Forms component. The bindable int property's
 * change callback puts the number into a localized label template in place of its "[X]" marker.
 */
using TeamReporter.App.Shared.Localization.SummaryModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotalCompressionPercent
    {
        public TotalCompressionPercent() { InitializeComponent(); }

        public static readonly BindableProperty CompressionPercentProperty =
            BindableProperty.Create(
                propertyChanged: UpdateLabel,
                propertyName: nameof(CompressionPercent),
                defaultBindingMode: BindingMode.OneWay,
                returnType: typeof(int),
                declaringType: typeof(TotalCompressionPercent),
                defaultValue: 0);

        public int CompressionPercent
        {
            get => (int)GetValue(CompressionPercentProperty);
            set
            {
                // Equal values return early, so no SetValue and no extra OnPropertyChanged run.
                if (CompressionPercent == value)
                    return;

                SetValue(CompressionPercentProperty, value);
                OnPropertyChanged();
            }
        }

        private static void UpdateLabel(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The cast guards the static callback, which gets only a BindableObject.
            if (!(bindable is TotalCompressionPercent me)) return;

            // For a new value of 42, every "[X]" in the template becomes "42".
            me.CompressionLabel.Text = SummaryResource.SummaryStatisticCompressionProgressLabel.Replace("[X]", ((int)newvalue).ToString());
        }
    }
}
