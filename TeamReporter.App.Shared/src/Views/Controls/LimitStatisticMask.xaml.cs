/*
 * A Xamarin.Forms view that shows an upper and a lower figure, each with its own caption, and lets
 * bindings drive them through six bindable properties. Each property's change callback copies the
 * new value onto a named element from the compiled XAML: text spans, the two limit labels or the
 * stack container. The wrapper setters skip equal values, store through SetValue and then raise a
 * notification. Because the callbacks reach XAML elements, they depend on InitializeComponent
 * having run in the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LimitStatisticMask : ContentView
    {
        /// <summary>
        /// The callback runs only when the stored value actually changes, so the empty default
        /// never reaches the span. A null value gives the span null text, not an empty string.
        /// </summary>
        public static readonly BindableProperty UpperValueProperty = BindableProperty.Create(nameof(UpperValue), typeof(string), typeof(LimitStatisticMask), defaultValue: string.Empty, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).UpperValueSpan.Text = n?.ToString();
        });
        public string UpperValue
        {
            get => (string)GetValue(UpperValueProperty);
            set
            {
                // string.Equals compares by content, so assigning "5" when "5" is stored returns
                // early with no SetValue and no notification.
                if (string.Equals(UpperValue, value))
                {
                    return;
                }
                SetValue(UpperValueProperty, value);
                // Raises PropertyChanged under this property's name, which the compiler supplies
                // as the caller member name.
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Mirrors UpperValueProperty but writes to UpperLabelSpan, so the caption can change on
        /// its own.
        /// </summary>
        public static readonly BindableProperty UpperLabelProperty = BindableProperty.Create(nameof(UpperLabel), typeof(string), typeof(LimitStatisticMask), defaultValue: string.Empty, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).UpperLabelSpan.Text = n?.ToString();
        });
        public string UpperLabel
        {
            get => (string)GetValue(UpperLabelProperty);
            set
            {
                if (string.Equals(UpperLabel, value))
                {
                    return;
                }
                SetValue(UpperLabelProperty, value);
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Same pattern for the lower figure, written to LowerValueSpan.
        /// </summary>
        public static readonly BindableProperty LowerValueProperty = BindableProperty.Create(nameof(LowerValue), typeof(string), typeof(LimitStatisticMask), defaultValue: string.Empty, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).LowerValueSpan.Text = n?.ToString();
        });
        public string LowerValue
        {
            get => (string)GetValue(LowerValueProperty);
            set
            {
                if (string.Equals(LowerValue, value))
                {
                    return;
                }
                SetValue(LowerValueProperty, value);
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The lower caption goes to LowerLabelSpan, separate from the lower figure.
        /// </summary>
        public static readonly BindableProperty LowerLabelProperty = BindableProperty.Create(nameof(LowerLabel), typeof(string), typeof(LimitStatisticMask), defaultValue: string.Empty, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).LowerLabelSpan.Text = n?.ToString();
        });
        public string LowerLabel
        {
            get => (string)GetValue(LowerLabelProperty);
            set
            {
                if (string.Equals(LowerLabel, value))
                {
                    return;
                }
                SetValue(LowerLabelProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One flag shows or hides both limit labels together. The default of true does not fire
        /// this callback, so the labels keep their XAML visibility until the flag changes.
        /// </summary>
        public static readonly BindableProperty IsVisibleLabelsProperty = BindableProperty.Create(nameof(IsVisibleLabels), typeof(bool), typeof(LimitStatisticMask), defaultValue: true, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).UpperLimitLabel.IsVisible = (bool)n;
            (s as LimitStatisticMask).LowerLimitLabel.IsVisible = (bool)n;
        });
        public bool IsVisibleLabels
        {
            get => (bool)GetValue(IsVisibleLabelsProperty);
            set
            {
                if (IsVisibleLabels == value)
                {
                    return;
                }
                SetValue(IsVisibleLabelsProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The int is converted to the double HeightRequest of StackContainer. For example, setting
        /// 60 makes the request 60.0. The default of 40 is not pushed by this callback.
        /// </summary>
        public static readonly BindableProperty StackHeightRequestProperty = BindableProperty.Create(nameof(StackHeightRequest), typeof(int), typeof(LimitStatisticMask), defaultValue: 40, BindingMode.TwoWay, propertyChanged: (s, o, n) =>
        {
            (s as LimitStatisticMask).StackContainer.HeightRequest = (int)n;
        });
        public int StackHeightRequest
        {
            get => (int)GetValue(StackHeightRequestProperty);
            set
            {
                if (StackHeightRequest == value)
                {
                    return;
                }
                SetValue(StackHeightRequestProperty, value);
                OnPropertyChanged();
            }
        }

        public LimitStatisticMask()
        {
            // Builds the named elements that every property callback above writes to.
            this.InitializeComponent();
        }
    }
}
