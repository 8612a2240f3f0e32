// Stand-in of PanCardView.Controls.IndicatorsControl: one Frame per item of the carousel it is a
// child of, styled as selected or unselected; tapping one selects its item.
using System.ComponentModel;
using Xamarin.Forms;

namespace PanCardView.Controls
{
    public class IndicatorsControl : StackLayout
    {
        public static readonly BindableProperty SelectedIndicatorStyleProperty = BindableProperty.Create(nameof(SelectedIndicatorStyle), typeof(Style), typeof(IndicatorsControl),
            propertyChanged: (b, o, n) => ((IndicatorsControl)b).Update());

        public static readonly BindableProperty UnselectedIndicatorStyleProperty = BindableProperty.Create(nameof(UnselectedIndicatorStyle), typeof(Style), typeof(IndicatorsControl),
            propertyChanged: (b, o, n) => ((IndicatorsControl)b).Update());

        private CarouselView carousel;

        public IndicatorsControl()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
        }

        public Style SelectedIndicatorStyle
        {
            get => (Style)GetValue(SelectedIndicatorStyleProperty);
            set => SetValue(SelectedIndicatorStyleProperty, value);
        }

        public Style UnselectedIndicatorStyle
        {
            get => (Style)GetValue(UnselectedIndicatorStyleProperty);
            set => SetValue(UnselectedIndicatorStyleProperty, value);
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (carousel != null)
                carousel.PropertyChanged -= OnCarouselChanged;
            // Only a CarouselView parent is tracked, so under any other parent the count is zero
            // and every indicator is removed, whereas PanCardView's control works under any of its
            // card views.
            carousel = Parent as CarouselView;
            if (carousel != null)
                carousel.PropertyChanged += OnCarouselChanged;
            Update();
        }

        private void OnCarouselChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CarouselView.SelectedIndex) || e.PropertyName == nameof(CarouselView.ItemsSource))
                Update();
        }

        private void Update()
        {
            var count = carousel?.ItemsSource?.Count ?? 0;
            while (Children.Count > count)
                Children.RemoveAt(Children.Count - 1);
            while (Children.Count < count)
            {
                var index = Children.Count;
                var indicator = new Frame { WidthRequest = 10, HeightRequest = 10, CornerRadius = 5, Padding = 0, HasShadow = false };
                indicator.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => carousel.SelectedIndex = index) });
                Children.Add(indicator);
            }
            for (var i = 0; i < count; i++)
                Children[i].Style = i == carousel.SelectedIndex ? SelectedIndicatorStyle : UnselectedIndicatorStyle;
        }
    }
}
