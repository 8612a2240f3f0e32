/*
 * Hosts a Xamarin.Forms content view that shows countdown text and exposes skip and close commands
 * as bindable properties, so a binding context can supply both. Each property wrapper reads
 * through its BindableProperty, and its setter writes and raises PropertyChanged only when the
 * value differs.
 */
namespace TeamReporter.App.Shared.Views.Components.SetupCameraModule
{
    using System.Windows.Input;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CountdownTimerView : BaseContentView
    {
        /// <summary>
        /// Defaults to an empty string, so an unbound view returns "" rather than null.
        /// </summary>
        public static readonly BindableProperty CountdownTimerTextProperty =
            BindableProperty.Create(nameof(CountdownTimerText), typeof(string), typeof(CountdownTimerView), string.Empty, BindingMode.TwoWay);
        
        public static readonly BindableProperty SkipTimerCommandProperty =
            BindableProperty.Create(nameof(SkipTimerCommand), typeof(ICommand), typeof(CountdownTimerView), null, BindingMode.TwoWay);

        public static readonly BindableProperty CloseTimerCommandProperty =
            BindableProperty.Create(nameof(CloseTimerCommand), typeof(ICommand), typeof(CountdownTimerView), null, BindingMode.TwoWay);

        public CountdownTimerView()
        {
            InitializeComponent();
            
            // Set after InitializeComponent, so it overrides any background from the XAML; black
            // at alpha 0.6 dims whatever lies behind the view.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
        }

        public string CountdownTimerText
        {
            get => (string)GetValue(CountdownTimerTextProperty);
            set
            {
                // String equality compares content, so assigning an equal string skips SetValue
                // and the change notification.
                if (CountdownTimerText == value)
                {
                    return;
                }

                SetValue(CountdownTimerTextProperty, value);
                OnPropertyChanged(nameof(CountdownTimerText));
            }
        }

        public ICommand SkipTimerCommand
        {
            get => (ICommand) GetValue(SkipTimerCommandProperty);
            set
            {
                // Static object.Equals tolerates null on either side; command instances compare by
                // reference unless their type overrides Equals.
                if (Equals(SkipTimerCommand, value))
                {
                    return;
                }

                SetValue(SkipTimerCommandProperty, value);
                OnPropertyChanged(nameof(SkipTimerCommand));
            }
        }

        public ICommand CloseTimerCommand
        {
            get => (ICommand)GetValue(CloseTimerCommandProperty);
            set
            {
                if (Equals(CloseTimerCommand, value))
                {
                    return;
                }

                SetValue(CloseTimerCommandProperty, value);
                OnPropertyChanged(nameof(CloseTimerCommand));
            }
        }
    }
}
