/*
 * Wraps content so that it raises a Tapped event and a LongPressed event, and ignores both while
 * the view is disabled. The constructor attaches the tap recognizer. Outside code, such as a
 * platform renderer, calls RaiseLongPressed, which can optionally vibrate the device first.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    /// <summary>
    /// A view that reports a tap and a long press on its content. Xamarin.Forms has no long-press
    /// gesture, so the platform's renderer reports one through RaiseLongPressed.
    /// </summary>
    public class MultiGestureView : ContentView
    {
        /// <summary>
        /// Off by default, so a long press is silent unless this is switched on.
        /// </summary>
        public static readonly BindableProperty VibrateOnLongPressProperty =
            BindableProperty.Create(nameof(VibrateOnLongPress), typeof(bool), typeof(MultiGestureView), false);

        /// <summary>
        /// The default is 100, which RaiseLongPressed reads as milliseconds.
        /// </summary>
        public static readonly BindableProperty LongPressVibrationDurationProperty =
            BindableProperty.Create(nameof(LongPressVibrationDuration), typeof(int), typeof(MultiGestureView), 100);

        public event EventHandler Tapped;

        public event EventHandler LongPressed;

        public MultiGestureView()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, e) =>
            {
                // IsEnabled is read at tap time, so disabling the view later still suppresses taps
                // without removing the recognizer.
                if (IsEnabled)
                {
                    Tapped?.Invoke(this, EventArgs.Empty);
                }
            };
            GestureRecognizers.Add(tapGestureRecognizer);
        }

        public bool VibrateOnLongPress
        {
            get => (bool)GetValue(VibrateOnLongPressProperty);
            set => SetValue(VibrateOnLongPressProperty, value);
        }

        /// <summary>
        /// In milliseconds.
        /// </summary>
        public int LongPressVibrationDuration
        {
            get => (int)GetValue(LongPressVibrationDurationProperty);
            set => SetValue(LongPressVibrationDurationProperty, value);
        }

        /// <summary>
        /// Checks IsEnabled first, so a disabled view neither vibrates nor raises LongPressed.
        /// </summary>
        public void RaiseLongPressed()
        {
            if (!IsEnabled)
            {
                return;
            }

            if (VibrateOnLongPress)
            {
                // A device without vibration support throws FeatureNotSupportedException; the
                // exception is swallowed so the press is still reported.
                try
                {
                    Vibration.Vibrate(TimeSpan.FromMilliseconds(LongPressVibrationDuration));
                }
                catch (FeatureNotSupportedException)
                {
                }
            }

            // Raised after the vibration call has been started, and raised whether or not the
            // device could vibrate.
            LongPressed?.Invoke(this, EventArgs.Empty);
        }
    }
}
