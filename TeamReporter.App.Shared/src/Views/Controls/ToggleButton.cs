/*
 * Shows a single image that switches between CheckedImage and UnCheckedImage, and raises a bound
 * command on tap. A tap recognizer added in Initialize runs ToogleCommand. That command flips
 * Checked by comparing the shown image with UnCheckedImage, then executes Command with
 * CommandParameter. The Checked callback swaps the image and, when Animate is on, pulses the scale
 * down to 0.8 and back to 1.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class ToggleButton : ContentView
    {
        /// <summary>
        /// Cached so the tap recognizer and every later read of ToogleCommand share one Command
        /// instance.
        /// </summary>
        private ICommand toggleCommand;
        private Image toggleImage;

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ToggleButton), null, BindingMode.TwoWay);

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set
            {
                if (object.Equals(Command, value))
                    return;

                SetValue(CommandProperty, value);
                OnPropertyChanged(nameof(ToogleCommand));
                OnPropertyChanged(nameof(Command));
            }

        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ToggleButton), null, BindingMode.TwoWay);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set
            {
                if (object.Equals(CommandParameter, value))
                    return;

                SetValue(CommandParameterProperty, value);
                OnPropertyChanged(nameof(ToogleCommand));
                OnPropertyChanged(nameof(CommandParameter));
            }

        }

        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create(nameof(Checked), typeof(bool), typeof(ToggleButton), false, BindingMode.TwoWay,
                    propertyChanged: new BindableProperty.BindingPropertyChangedDelegate(async (bindable, oldValue, newValue) =>
                    {
                        var toggleView = (ToggleButton)bindable;

                        // The callback runs after the value is stored, so Checked already holds
                        // the new state here.
                        toggleView.toggleImage.Source = object.Equals(toggleView.Checked, true) ? toggleView.CheckedImage : toggleView.UnCheckedImage;

                        // The callback returns at the first await, so the pulse plays on after the
                        // image swap: 50 ms down, a 100 ms pause, then 50 ms back up.
                        if (toggleView.Animate)
                        {
                            await toggleView.ScaleTo(0.8, 50, Easing.Linear);
                            await Task.Delay(100);
                            await toggleView.ScaleTo(1, 50, Easing.Linear);
                        }

                    }));

        public bool Checked
        {
            get => (bool)GetValue(CheckedProperty);
            set
            {
                if (Checked == value)
                    return;

                SetValue(CheckedProperty, value);
                OnPropertyChanged(nameof(Checked));
            }
        }

        public static readonly BindableProperty AnimateProperty =
            BindableProperty.Create(nameof(Animate), typeof(bool), typeof(ToggleButton), false, BindingMode.TwoWay);

        public bool Animate
        {
            get => (bool)GetValue(AnimateProperty);
            set
            {
                if (Animate == value)
                    return;

                SetValue(AnimateProperty, value);
                OnPropertyChanged(nameof(Animate));
            }
        }

        public static readonly BindableProperty CheckedImageProperty =
            BindableProperty.Create(nameof(CheckedImage), typeof(ImageSource), typeof(ToggleButton), null, BindingMode.TwoWay);

        public ImageSource CheckedImage
        {
            get => (ImageSource)GetValue(CheckedImageProperty);
            set
            {
                if (object.Equals(CheckedImage, value))
                    return;

                SetValue(CheckedImageProperty, value);
                OnPropertyChanged(nameof(CheckedImage));
            }
        }

        public static readonly BindableProperty UnCheckedImageProperty =
            BindableProperty.Create(nameof(UnCheckedImage), typeof(ImageSource), typeof(ToggleButton), null, BindingMode.TwoWay);

        public ImageSource UnCheckedImage
        {
            get => (ImageSource)GetValue(UnCheckedImageProperty);
            set
            {
                if (object.Equals(UnCheckedImage, value))
                    return;

                SetValue(UnCheckedImageProperty, value);
                OnPropertyChanged(nameof(ToogleCommand));
                OnPropertyChanged(nameof(UnCheckedImage));
            }
        }

        public ICommand ToogleCommand
        {
            get
            {
                // Created on first read, which happens inside Initialize before the constructor
                // returns.
                return toggleCommand ?? (toggleCommand = new Command(() =>
                {

                    // The new state comes from the displayed image rather than from Checked: while
                    // the unchecked image shows, a tap checks, and any other image unchecks; when
                    // both images are the same source, every tap sets Checked to true.
                    Checked = toggleImage.Source == UnCheckedImage;

                    // Command runs after Checked is updated, so its handler sees the new state; a
                    // null Command is skipped.
                    Command?.Execute(CommandParameter);

                }));
            }
        }

        public ToggleButton()
        {
            Initialize();
        }

        /// <summary>
        /// Images set after construction are still null during Initialize, so the image for the
        /// current state is applied again here. Every parent change shows the image matching Checked.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            toggleImage.Source = Checked ? CheckedImage : UnCheckedImage;
            Content = toggleImage;
        }

        private void Initialize()
        {
            toggleImage = new Image();
            // Overrides the property's false default, so each new instance animates unless Animate
            // is later set to false.
            Animate = true;

            // The recognizer sits on the ContentView itself, so a tap anywhere on its content
            // toggles it.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = ToogleCommand
            });

            toggleImage.Source = UnCheckedImage;

            Content = toggleImage;
        }

    }
}
