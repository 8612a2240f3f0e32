// Stand-in of PanCardView.CarouselView: shows the item at SelectedIndex (a View item as it is,
// any other through ItemTemplate) above its other children (the indicators). A left swipe moves
// to the next item, a right swipe to the previous one, wrapping round when IsCyclical.
using System;
using System.Collections;
using PanCardView.EventArgs;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Swaps in one child per selection on a finished swipe, with no pan or animation, unlike
    /// PanCardView's carousel, whose card follows the finger and slides between items.
    /// </summary>
    public class CarouselView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(CarouselView),
            propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselView),
            propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CarouselView), true);

        private View currentView;

        public CarouselView()
        {
            foreach (var direction in new[] { SwipeDirection.Left, SwipeDirection.Right })
            {
                var swipe = new SwipeGestureRecognizer { Direction = direction };
                swipe.Swiped += (s, e) => Swipe(e.Direction == SwipeDirection.Left ? 1 : -1);
                GestureRecognizers.Add(swipe);
            }
        }

        public event EventHandler<ItemSwipedEventArgs> ItemSwiped;

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        private void Swipe(int step)
        {
            var count = ItemsSource?.Count ?? 0;
            var index = SelectedIndex + step;
            if (count == 0 || (!IsCyclical && (index < 0 || index >= count)))
                return;

            var swiped = SelectedIndex;
            SelectedIndex = (index + count) % count;
            ItemSwiped?.Invoke(this, new ItemSwipedEventArgs(swiped, ItemsSource[swiped]));
        }

        private void ShowSelected()
        {
            if (currentView != null)
                Children.Remove(currentView);
            currentView = null;

            var items = ItemsSource;
            if (items == null || SelectedIndex < 0 || SelectedIndex >= items.Count)
                return;

            var item = items[SelectedIndex];
            currentView = item as View;
            if (currentView == null && ItemTemplate != null)
            {
                currentView = (View)ItemTemplate.CreateContent();
                currentView.BindingContext = item;
            }
            if (currentView != null)
                Children.Insert(0, currentView);
        }
    }
}
