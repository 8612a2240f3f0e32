/*
 * A Xamarin.Forms content view whose one bindable bool, IsWhiteColored, defaults to false and
 * binds two-way by default.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BatteryLevel : ContentView
    {
        public static readonly BindableProperty IsWhiteColoredProperty = BindableProperty.Create(
            propertyName: nameof(IsWhiteColored),
            returnType: typeof(bool),
            declaringType: typeof(BatteryLevel),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay
        );

        public bool IsWhiteColored
        {
            get => (bool)GetValue(IsWhiteColoredProperty);
            set
            {
                // Equal values return early, so no redundant store or change notification happens;
                // bindings call SetValue directly and skip this setter.
                if (IsWhiteColored == value)
                    return;

                SetValue(IsWhiteColoredProperty, value);
                OnPropertyChanged(nameof(IsWhiteColored));
            }
        }

        public BatteryLevel()
        {
            // Loads the compiled XAML layout; it must run before any named child element is used.
            InitializeComponent();
        }
    }
}
