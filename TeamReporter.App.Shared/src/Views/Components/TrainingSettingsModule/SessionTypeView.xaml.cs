/*
 * A reusable session-type card that exposes bindable properties for a name, a description,
 * duration text, a fixed-time flag and start, plus and minus commands, and copies each value into
 * named controls declared in the companion XAML. Values arrive through bindings or through the CLR
 * setters. Either way, each bindable property's static change callback is the only place the
 * controls are updated. The named controls must therefore exist before any value is set.
 * IsFixedTime switches between a static duration label and the adjustable time selector, whose
 * buttons carry the plus and minus commands.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Components.TrainingSettingsModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionTypeView : ContentView
    {
        /// <summary>
        /// The change callback hands the command to StartButton; the view itself never invokes it.
        /// </summary>
        public static readonly BindableProperty StartCommandProperty = BindableProperty.Create(
            nameof(StartCommand),
            typeof(ICommand),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnStartCommandPropertyChanged);

        public static readonly BindableProperty SessionNameProperty = BindableProperty.Create(nameof(SessionName),
            typeof(string),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnSessionNamePropertyChanged);

        public static readonly BindableProperty SessionDescriptionProperty = BindableProperty.Create(nameof(SessionDescription),
            typeof(string),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnSessionDescriptionPropertyChanged);

        public static readonly BindableProperty FixedTimeTextProperty = BindableProperty.Create(nameof(FixedTimeText),
            typeof(string),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnFixedTimeTextPropertyChanged);

        /// <summary>
        /// Xamarin runs the change callback only when the value actually changes. While IsFixedTime
        /// keeps its starting value, the visibility of the fixed label and the time selector is
        /// whatever the XAML declares.
        /// </summary>
        public static readonly BindableProperty IsFixedTimeProperty = BindableProperty.Create(nameof(IsFixedTime),
            typeof(bool),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnIsFixedTimePropertyChanged);

        public static readonly BindableProperty PlusTimeCommandProperty = BindableProperty.Create(
            nameof(PlusTimeCommand),
            typeof(ICommand),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnPlusTimeCommandPropertyChanged);

        public static readonly BindableProperty MinusTimeCommandProperty = BindableProperty.Create(
            nameof(MinusTimeCommand),
            typeof(ICommand),
            typeof(SessionTypeView),
            null,
            BindingMode.OneWay,
            null,
            OnMinusTimeCommandPropertyChanged);

        /// <summary>
        /// Unlike the other properties, this one defaults to TwoWay, so a binding without an
        /// explicit mode can also push values from the view back to its source.
        /// </summary>
        public static readonly BindableProperty TimeTextProperty = BindableProperty.Create(nameof(TimeText),
            typeof(string),
            typeof(SessionTypeView),
            null,
            BindingMode.TwoWay,
            null,
            OnTimeTextPropertyChanged);

        public SessionTypeView()
        {
            // This must run before any property is set, because the change callbacks dereference
            // the named controls it creates.
            InitializeComponent();
        }

        public ICommand StartCommand
        {
            get => (ICommand)GetValue(StartCommandProperty);
            set
            {
                // Equal values are skipped, so reassigning the same command neither calls SetValue
                // nor raises OnPropertyChanged. Every setter below repeats this guard-then-set
                // pattern.
                if (StartCommand == value) return;

                SetValue(StartCommandProperty, value);

                // By this point SetValue has already run the change callback, so the button holds
                // the new command before listeners hear of it by name.
                OnPropertyChanged(nameof(StartCommand));
            }
        }

        public string SessionName
        {
            get => (string)GetValue(SessionNameProperty);
            set
            {
                if (SessionName == value) return;

                SetValue(SessionNameProperty, value);

                OnPropertyChanged(nameof(SessionName));
            }
        }

        public string SessionDescription
        {
            get => (string)GetValue(SessionDescriptionProperty);

            set
            {
                if (SessionDescription == value) return;

                SetValue(SessionDescriptionProperty, value);

                OnPropertyChanged(nameof(SessionDescription));
            }
        }

        public string FixedTimeText
        {
            get => (string)GetValue(FixedTimeTextProperty);
            set
            {
                if (FixedTimeText == value) return;

                SetValue(FixedTimeTextProperty, value);

                OnPropertyChanged(nameof(FixedTimeText));
            }
        }

        public bool IsFixedTime
        {
            get => (bool)GetValue(IsFixedTimeProperty);
            set
            {
                if (IsFixedTime == value) return;

                SetValue(IsFixedTimeProperty, value);

                OnPropertyChanged(nameof(IsFixedTime));
            }
        }

        public ICommand PlusTimeCommand
        {
            get => (ICommand)GetValue(PlusTimeCommandProperty);
            set
            {
                if (PlusTimeCommand == value) return;

                SetValue(PlusTimeCommandProperty, value);

                OnPropertyChanged(nameof(PlusTimeCommand));
            }
        }

        public ICommand MinusTimeCommand
        {
            get => (ICommand)GetValue(MinusTimeCommandProperty);
            set
            {
                if (MinusTimeCommand == value) return;

                SetValue(MinusTimeCommandProperty, value);

                OnPropertyChanged(nameof(MinusTimeCommand));
            }
        }

        public string TimeText
        {
            get => (string)GetValue(TimeTextProperty);
            set
            {
                if (TimeText == value) return;

                SetValue(TimeTextProperty, value);

                OnPropertyChanged(nameof(TimeText));
            }
        }

        private static void OnStartCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callbacks are static because BindableProperty.Create takes one delegate shared
            // by all instances. bindable is the instance whose value changed.
            var view = (SessionTypeView)bindable;

            var newStartCommand = (ICommand)newValue;

            // A null command is ignored, so clearing StartCommand leaves the button bound to the
            // previous command.
            if (view == null || newStartCommand is null)
                return;

            view.StartButton.Command = newStartCommand;
        }

        private static void OnSessionNamePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            // ?.ToString() maps a null value to null, which the guard below treats as no update.
            // An empty string still passes the guard and blanks the label.
            var newSessionName = newValue?.ToString();

            if (view == null || newSessionName is null)
                return;

            view.SessionNameLabel.Text = newSessionName;
        }

        private static void OnSessionDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newSessionDescription = newValue?.ToString();

            if (view == null || newSessionDescription is null)
                return;

            // Setting the description to null keeps the old text on the label.
            view.SessionDescriptionLabel.Text = newSessionDescription;
        }

        private static void OnFixedTimeTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newFixedTimeText = newValue?.ToString();

            if (view == null || newFixedTimeText is null)
                return;

            // This only sets the text; whether the label is visible is decided by IsFixedTime.
            view.FixedTimeTextLabel.Text = newFixedTimeText;
        }

        private static void OnIsFixedTimePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newIsFixedTime = (bool)newValue;

            if (view == null)
                return;

            // The two controls are kept mutually exclusive. true shows only the fixed duration
            // text, and false shows only the selector with the plus and minus buttons.
            view.FixedTimeTextLabel.IsVisible = newIsFixedTime;
            view.TimeSelector.IsVisible = !newIsFixedTime;
        }

        private static void OnPlusTimeCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newPlusTimeCommand = (ICommand)newValue;

            if (view == null || newPlusTimeCommand is null)
                return;

            // As with the start button, a null value keeps whatever command the plus button had
            // before.
            view.PlusButton.Command = newPlusTimeCommand;
        }

        private static void OnMinusTimeCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newMinusTimeCommand = (ICommand)newValue;

            if (view == null || newMinusTimeCommand is null)
                return;

            // A null value likewise leaves the minus button's earlier command in place.
            view.MinusButton.Command = newMinusTimeCommand;
        }

        private static void OnTimeTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (SessionTypeView)bindable;

            var newTimeText = newValue?.ToString();

            if (view == null || newTimeText is null)
                return;

            // The view never changes TimeText itself. TimeLabel only mirrors what arrives through
            // the setter or the binding source, and a null value keeps the last shown text.
            view.TimeLabel.Text = newTimeText;
        }
    }
}
