/*
 * A tappable control that runs bound commands on tap and long press, with a short
 * shrink-and-restore animation. It also picks one of three visual states by comparing its own
 * Rhytm value with the bound SelectedRhytm and AwaitingRhytm values. Nearly every setting is a
 * BindableProperty, so a page can bind commands, images, text and rhythm numbers. Whenever any of
 * the three rhythm numbers changes, a shared callback recomputes RhytmState and notifies anything
 * bound to it. The two gesture handlers only start the matching command wrappers, which call the
 * bound command first and animate second.
 */
using System;
using System.Reactive;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Models.RecordingSessionModule;

namespace TeamReporter.App.Shared.Views.Controls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShockLinkButton : ContentView {

        /// <summary>
        /// Backing field for RhytmState; only the RhytmState setter writes it, and OnRhytmChanged
        /// calls that setter.
        /// </summary>
        private RhytmState _rhytmState;

        public ShockLinkButton() {
            InitializeComponent();
        }

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set
            {
                // Returning early when the value is unchanged skips both SetValue and the extra
                // property notification. The other setters in this class use the same guard.
                if (Equals(TapCommand, value))
                    return;

                SetValue(TapCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand LongTapCommand
        {
            get => (ICommand)GetValue(LongTapCommandProperty);
            set
            {
                if (Equals(LongTapCommand, value))
                    return;

                SetValue(LongTapCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set
            {
                if (Equals(CommandParameter, value))
                    return;

                SetValue(CommandParameterProperty, value);
                OnPropertyChanged();
            }
        }

        public ImageSource DefaultStateImageSource
        {
            get => (ImageSource)GetValue(DefaultStateImageSourceProperty);
            set
            {
                if (Equals(DefaultStateImageSource, value))
                    return;

                SetValue(DefaultStateImageSourceProperty, value);
                OnPropertyChanged();
            }
        }


        public ImageSource SelectedStateImageSource
        {
            get => (ImageSource)GetValue(SelectedStateImageSourceProperty);
            set
            {
                if (Equals(SelectedStateImageSource, value))
                    return;

                SetValue(SelectedStateImageSourceProperty, value);
                OnPropertyChanged();
            }
        }

        public ImageSource AwaitingStateImageSource
        {
            get => (ImageSource)GetValue(AwaitingStateImageSourceProperty);
            set
            {
                if (Equals(AwaitingStateImageSource, value))
                    return;

                SetValue(AwaitingStateImageSourceProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The rhythm number this button stands for. OnRhytmChanged compares it against
        /// AwaitingRhytm and SelectedRhytm to pick the state.
        /// </summary>
        public int Rhytm
        {
            get => (int)GetValue(RhytmProperty);
            set
            {
                if (Rhytm == value) {
                    return;
                }

                SetValue(RhytmProperty, value);
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set {
                // The comparison is ordinal, so "Go" and "go" count as different values, and null
                // is not equal to an empty string.
                if (string.Equals(Text, value, StringComparison.Ordinal)) {
                    return;
                }

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to -1. With Rhytm defaulting to 0, a fresh button matches neither SelectedRhytm
        /// nor AwaitingRhytm.
        /// </summary>
        public int SelectedRhytm
        {
            get => (int)GetValue(SelectedRhytmProperty);
            set
            {
                if (SelectedRhytm == value) {
                    return;
                }

                SetValue(SelectedRhytmProperty, value);
                OnPropertyChanged();
            }
        }

        public int AwaitingRhytm
        {
            get => (int)GetValue(AwaitingRhytmProperty);
            set
            {
                if (AwaitingRhytm == value)
                {
                    return;
                }

                SetValue(AwaitingRhytmProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Kept in a plain field rather than read through GetValue. OnPropertyChanged is what tells
        /// bindings that the state changed.
        /// </summary>
        public RhytmState RhytmState {
            get => _rhytmState;
            set {
                if (_rhytmState == value)
                {
                    return;
                }

                _rhytmState = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new Command is built on every read. TapCommand runs with CommandParameter before the
        /// animation starts, so the action never waits on the visuals.
        /// </summary>
        public ICommand RunOnClickAction => new Command(async () => {
            TapCommand?.Execute(CommandParameter);
            
            // Play the subtle animation
            await this.ScaleTo(0.9, length: 50, Easing.Linear);         
            // The whole effect takes about 150 ms: 50 ms shrinking to 90%, a 50 ms pause, then 50
            // ms scaling back to full size.
            await System.Threading.Tasks.Task.Delay(50);

            await this.ScaleTo(1, length: 50, Easing.Linear);
        });

        
        /// <summary>
        /// Works like RunOnClickAction, but forwards to LongTapCommand. The same CommandParameter
        /// and the same animation are used.
        /// </summary>
        public ICommand RunOnLongPressAction => new Command(async () => {
            LongTapCommand?.Execute(CommandParameter);
            
            // Play the subtle animation
            await this.ScaleTo(0.9, length: 50, Easing.Linear);         
            await System.Threading.Tasks.Task.Delay(50);

            await this.ScaleTo(1, length: 50, Easing.Linear);
        });

            /// <summary>
            /// These properties all default to null with one-way binding. The command properties
            /// are only read when a gesture fires.
            /// </summary>
            public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(
            nameof(TapCommand),
            typeof(ICommand),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);
        public static readonly BindableProperty LongTapCommandProperty = BindableProperty.Create(
            nameof(LongTapCommand),
            typeof(ICommand),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(
            nameof(CommandParameter),
            typeof(object),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);
        public static readonly BindableProperty DefaultStateImageSourceProperty = BindableProperty.Create(
            nameof(DefaultStateImageSource),
            typeof(ImageSource),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);

         public static readonly BindableProperty SelectedStateImageSourceProperty = BindableProperty.Create(
            nameof(SelectedStateImageSource),
            typeof(ImageSource),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);

        public static readonly BindableProperty AwaitingStateImageSourceProperty = BindableProperty.Create(
            nameof(AwaitingStateImageSource),
            typeof(ImageSource),
            typeof(ShockLinkButton),
            null,
            BindingMode.OneWay);
        
        public static readonly BindableProperty RhytmStateProperty = BindableProperty.Create(
            nameof(RhytmState),
            typeof(RhytmState),
            typeof(ShockLinkButton),
            RhytmState.Default,
            BindingMode.OneWay);

        /// <summary>
        /// Bindings write through SetValue and bypass the CLR setter. Putting the callback on the
        /// property itself makes OnRhytmChanged run for bound updates as well as direct
        /// assignments.
        /// </summary>
        public static readonly BindableProperty RhytmProperty = BindableProperty.Create(
            nameof(Rhytm),
            typeof(int),
            typeof(ShockLinkButton),
            0,
            BindingMode.OneWay,
            propertyChanged: OnRhytmChanged);
        /// <summary>
        /// SelectedRhytm and AwaitingRhytm share this callback, so changing any of the three rhythm
        /// numbers re-evaluates the state.
        /// </summary>
        public static readonly BindableProperty SelectedRhytmProperty = BindableProperty.Create(
            nameof(SelectedRhytm),
            typeof(int),
            typeof(ShockLinkButton),
            -1,
            BindingMode.OneWay,
            propertyChanged: OnRhytmChanged);
        public static readonly BindableProperty AwaitingRhytmProperty = BindableProperty.Create(
            nameof(AwaitingRhytm),
            typeof(int),
            typeof(ShockLinkButton),
            -1,
            BindingMode.OneWay,
            propertyChanged: OnRhytmChanged);
        
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text),
            typeof(string),
            typeof(ShockLinkButton),
            string.Empty,
            BindingMode.OneWay);

        /// <summary>
        /// Recomputes RhytmState from the current values of all three rhythm properties, whichever
        /// one triggered it. Example: Rhytm 3, SelectedRhytm 3, AwaitingRhytm -1 gives Selected.
        /// Changing AwaitingRhytm to 3 gives Awaiting. Changing SelectedRhytm to 5 with
        /// AwaitingRhytm still -1 gives Default.
        /// </summary>
        private static void OnRhytmChanged(BindableObject bindable, object oldValue, object newValue) {
            var button = (ShockLinkButton) bindable;

            // Awaiting wins over Selected when both match. Setting Rhytm to -1 while AwaitingRhytm
            // keeps its default of -1 also yields Awaiting.
            if (button.AwaitingRhytm == button.Rhytm) {
                button.RhytmState = RhytmState.Awaiting;
            }
            else if (button.SelectedRhytm == button.Rhytm) {
                button.RhytmState = RhytmState.Selected;
            } else {
                button.RhytmState = RhytmState.Default;
            }
        }

        /// <summary>
        /// The argument passed to Execute is ignored, because the wrapped lambda takes no parameter
        /// and reads CommandParameter itself.
        /// </summary>
        private void MultiGestureView_Tapped(object sender, EventArgs e) {
            RunOnClickAction?.Execute(null);
        }

        /// <summary>
        /// Passes a long press to RunOnLongPressAction, which runs LongTapCommand and then the same
        /// animation.
        /// </summary>
        private void MultiGestureView_LongPressed(object sender, EventArgs e) {
            RunOnLongPressAction?.Execute(null);
        }
    }
}
