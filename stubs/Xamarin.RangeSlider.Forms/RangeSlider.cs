// Stand-in of Xamarin.RangeSlider.Forms.RangeSlider: the lower and upper thumbs are two Xamarin.Forms
// Sliders over MinimumValue..MaximumValue, each with its value above it (ShowTextAboveThumbs,
// TextFormat). A thumb moved by the user is snapped to StepValue (0: no steps) and kept on its side
// of the other one; values set from bindings are shown as they are.
using System;
using Xamarin.Forms;

namespace Xamarin.RangeSlider.Forms
{
    public class RangeSlider : ContentView
    {
        public static readonly BindableProperty MinimumValueProperty = Create(nameof(MinimumValue), typeof(float), 0f);
        public static readonly BindableProperty MaximumValueProperty = Create(nameof(MaximumValue), typeof(float), 0f);
        public static readonly BindableProperty LowerValueProperty = Create(nameof(LowerValue), typeof(float), 0f, BindingMode.TwoWay);
        public static readonly BindableProperty UpperValueProperty = Create(nameof(UpperValue), typeof(float), 0f, BindingMode.TwoWay);
        public static readonly BindableProperty StepValueProperty = Create(nameof(StepValue), typeof(float), 0f);
        /// <summary>
        /// Stored but never read in this stub, so a dragged thumb is snapped to StepValue on every
        /// move whatever this is set to, while the library uses it to choose between snapping
        /// during the drag and snapping only when the thumb is released.
        /// </summary>
        public static readonly BindableProperty StepValueContinuouslyProperty = Create(nameof(StepValueContinuously), typeof(bool), false);
        public static readonly BindableProperty ShowTextAboveThumbsProperty = Create(nameof(ShowTextAboveThumbs), typeof(bool), false);
        public static readonly BindableProperty TextFormatProperty = Create(nameof(TextFormat), typeof(string), "F0");
        public static readonly BindableProperty TextSizeProperty = Create(nameof(TextSize), typeof(double), 10d);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), typeof(Color), Color.Default);
        public static readonly BindableProperty ActiveColorProperty = Create(nameof(ActiveColor), typeof(Color), Color.Default);
        public static readonly BindableProperty MaxThumbHiddenProperty = Create(nameof(MaxThumbHidden), typeof(bool), false);
        /// <summary>
        /// MaterialUI and BarHeight only trigger a refresh in this stub and change nothing on
        /// screen, unlike the library, whose Android renderer uses them for the thumb style and the
        /// bar's thickness.
        /// </summary>
        public static readonly BindableProperty MaterialUIProperty = Create(nameof(MaterialUI), typeof(bool), false);
        public static readonly BindableProperty BarHeightProperty = Create(nameof(BarHeight), typeof(int), 0);

        private readonly Label lowerLabel = new Label(), upperLabel = new Label();
        private readonly Slider lowerSlider = new Slider(), upperSlider = new Slider();
        private bool updating, moving;

        public RangeSlider()
        {
            lowerSlider.ValueChanged += (s, e) => OnThumbMoved(true, e.NewValue);
            upperSlider.ValueChanged += (s, e) => OnThumbMoved(false, e.NewValue);
            Content = new StackLayout { Children = { lowerLabel, lowerSlider, upperLabel, upperSlider } };
            Update();
        }

        public float MinimumValue { get => (float)GetValue(MinimumValueProperty); set => SetValue(MinimumValueProperty, value); }
        public float MaximumValue { get => (float)GetValue(MaximumValueProperty); set => SetValue(MaximumValueProperty, value); }
        public float LowerValue { get => (float)GetValue(LowerValueProperty); set => SetValue(LowerValueProperty, value); }
        public float UpperValue { get => (float)GetValue(UpperValueProperty); set => SetValue(UpperValueProperty, value); }
        public float StepValue { get => (float)GetValue(StepValueProperty); set => SetValue(StepValueProperty, value); }
        public bool StepValueContinuously { get => (bool)GetValue(StepValueContinuouslyProperty); set => SetValue(StepValueContinuouslyProperty, value); }
        public bool ShowTextAboveThumbs { get => (bool)GetValue(ShowTextAboveThumbsProperty); set => SetValue(ShowTextAboveThumbsProperty, value); }
        public string TextFormat { get => (string)GetValue(TextFormatProperty); set => SetValue(TextFormatProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color ActiveColor { get => (Color)GetValue(ActiveColorProperty); set => SetValue(ActiveColorProperty, value); }
        public bool MaxThumbHidden { get => (bool)GetValue(MaxThumbHiddenProperty); set => SetValue(MaxThumbHiddenProperty, value); }
        public bool MaterialUI { get => (bool)GetValue(MaterialUIProperty); set => SetValue(MaterialUIProperty, value); }
        public int BarHeight { get => (int)GetValue(BarHeightProperty); set => SetValue(BarHeightProperty, value); }

        private static BindableProperty Create(string name, Type type, object defaultValue, BindingMode mode = BindingMode.OneWay)
            => BindableProperty.Create(name, type, typeof(RangeSlider), defaultValue, mode, propertyChanged: (b, o, n) => ((RangeSlider)b).Update());

        private void OnThumbMoved(bool lower, double value)
        {
            if (updating || moving)
                return;
            var step = StepValue;
            var moved = (float)(step > 0 ? MinimumValue + Math.Round((value - MinimumValue) / step) * step : value);
            moving = true;
            try
            {
                if (lower)
                    LowerValue = Math.Min(moved, UpperValue);
                else
                    UpperValue = Math.Max(moved, LowerValue);
            }
            finally
            {
                moving = false;
            }
        }

        private void Update()
        {
            updating = true;
            try
            {
                foreach (var slider in new[] { lowerSlider, upperSlider })
                {
                    // Xamarin.Forms' Slider needs Minimum < Maximum at every step.
                    if (MaximumValue > MinimumValue)
                    {
                        if (MinimumValue >= slider.Maximum)
                        {
                            slider.Maximum = MaximumValue;
                            slider.Minimum = MinimumValue;
                        }
                        else
                        {
                            slider.Minimum = MinimumValue;
                            slider.Maximum = MaximumValue;
                        }
                    }
                    slider.MinimumTrackColor = ActiveColor;
                    slider.ThumbColor = ActiveColor;
                }
                // A thumb being moved keeps the user's position; Xamarin.Forms would only delay a
                // value set from inside its own ValueChanged.
                if (!moving)
                {
                    lowerSlider.Value = LowerValue;
                    upperSlider.Value = UpperValue;
                }

                foreach (var label in new[] { lowerLabel, upperLabel })
                {
                    label.FontSize = TextSize;
                    label.TextColor = TextColor;
                    label.IsVisible = ShowTextAboveThumbs;
                }
                lowerLabel.Text = LowerValue.ToString(TextFormat);
                upperLabel.Text = UpperValue.ToString(TextFormat);
                upperLabel.IsVisible &= !MaxThumbHidden;
                upperSlider.IsVisible = !MaxThumbHidden;
            }
            finally
            {
                updating = false;
            }
        }
    }
}
