/*
 * Animates a compression bar to a vertical position derived from a bindable mean depth value. Each
 * change to MeanDepthValue runs UpdateMeanDepthPosition, which measures the stack, then scales the
 * value against the bound model's lower compression limit.
 */
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.SummaryModule;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.SummaryModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompressionSummaryStatistic : ContentView
    {
        public static readonly BindableProperty MeanDepthValueProperty = BindableProperty.Create(
            "MeanDepthValue",
            typeof(int),
            typeof(CompressionSummaryStatistic),
            0,
            BindingMode.OneWay,
            null,
            UpdateMeanDepthPosition );

        public CompressionSummaryStatistic()
        {
            // Creates the XAML elements Container, CompressionStack and CompressionBar that the
            // position callback reads.
            InitializeComponent();
        }

        public int MeanDepthValue
        {
            get => (int)GetValue(MeanDepthValueProperty);
            set
            {
                if (MeanDepthValue == value)
                {
                    return;
                }

                SetValue(MeanDepthValueProperty, value);
                OnPropertyChanged();
            }
        }

        static void UpdateMeanDepthPosition(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as CompressionSummaryStatistic;

            if (control is null)
            {
                return;
            }
            
            var floatValue = (int) newvalue;
            
            // Without this model as binding context there is no limit to scale against, so the bar
            // stays where it is.
            if (control.BindingContext is SummaryStatisticCompressionModel viewModel)
            {
                double compressionStackHeight = StyleHelper.GetActualRelativeHeight(control.Container, control.CompressionStack);
                
                // Stack padding
                var offset = compressionStackHeight * 0.15;
                
                // Calculation with upper limit part of the stack
                var compressionBarHandPosition =
                    compressionStackHeight * 0.52 * (floatValue / (double)viewModel.CompressionLimits.LowerLimit);

                // Keeps the current X and moves Y to offset plus position (30 + 52 = 82 in the
                // example) over 250 ms.
                control.CompressionBar.TranslateTo(
                    control.CompressionBar.TranslationX,
                    offset + compressionBarHandPosition,
                    250);
            }
        }
    }
}
