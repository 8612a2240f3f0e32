/*
 * Shows a list of titles as a sideways-scrolling row of labels, with the selected one highlighted.
 * Setting ItemsSource rebuilds every label, and the rebuild then reapplies SelectedIndex, so
 * either property may be set first. Changing SelectedIndex recolours the labels and scrolls to the
 * chosen one. A tap only passes the label's title string to SelectCommand and does not change
 * SelectedIndex, so the highlight moves only when the command's handler updates SelectedIndex.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    /// <summary>
    /// The titles of a carousel's pages in a row that scrolls sideways. The title of the shown
    /// page is highlighted; tapping a title runs SelectCommand with that title.
    /// </summary>
    public class LabeledCarouselIndicator : ScrollView
    {
        /// <summary>
        /// Any new sequence, including null, triggers CreateLabels, which discards the old labels
        /// before building new ones.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable<string>), typeof(LabeledCarouselIndicator), null,
                propertyChanged: (bindable, oldValue, newValue) => ((LabeledCarouselIndicator)bindable).CreateLabels());

        /// <summary>
        /// The default of 0 selects the first title; a value with no matching label leaves the
        /// current highlight as it is.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(LabeledCarouselIndicator), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((LabeledCarouselIndicator)bindable).ScrollToCurrentPosition((int)newValue));

        public static readonly BindableProperty SelectCommandProperty =
            BindableProperty.Create(nameof(SelectCommand), typeof(ICommand), typeof(LabeledCarouselIndicator), null);

        /// <summary>
        /// Holds one Label per title, in ItemsSource order, so a child's index is also the title's
        /// index.
        /// </summary>
        private readonly StackLayout titles;

        public LabeledCarouselIndicator()
        {
            Orientation = ScrollOrientation.Horizontal;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
            titles = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 20,
                Padding = new Thickness(16, 10)
            };
            Content = titles;
        }

        public IEnumerable<string> ItemsSource
        {
            get => (IEnumerable<string>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        /// <summary>
        /// Highlights the title at the position and scrolls it into the middle of the row. A
        /// position outside the titles is ignored.
        /// </summary>
        public void ScrollToCurrentPosition(int position)
        {
            // For example, with 3 titles a position of 3 or -1 returns here and keeps whatever
            // highlight was there before.
            if (position < 0 || position >= titles.Children.Count)
            {
                return;
            }

            // With 3 titles and position 1, label 1 becomes ColorPrimary and bold, and labels 0
            // and 2 become ColorGrayText and normal weight.
            for (var i = 0; i < titles.Children.Count; i++)
            {
                var label = (Label)titles.Children[i];
                label.TextColor = StyleHelper.GetColor(i == position ? "ColorPrimary" : "ColorGrayText");
                label.FontAttributes = i == position ? FontAttributes.Bold : FontAttributes.None;
            }

            // Before the first layout the width is 0, so only the colours are set; scrolling is
            // skipped because the labels have no positions yet.
            if (Width > 0)
            {
                // The returned task is not awaited, so this method returns while the animated
                // scroll is still running.
                ScrollToAsync(titles.Children[position], ScrollToPosition.Center, true);
            }
        }

        private void CreateLabels()
        {
            // Clearing first means a null or empty ItemsSource leaves an empty row.
            titles.Children.Clear();

            foreach (var title in ItemsSource ?? Enumerable.Empty<string>())
            {
                var label = new Label
                {
                    Text = title,
                    FontSize = 16,
                    VerticalTextAlignment = TextAlignment.Center
                };
                var tapGestureRecognizer = new TapGestureRecognizer();
                // The lambda captures this label's own title, and reads SelectCommand only when
                // the tap happens, so a command set later is still used.
                tapGestureRecognizer.Tapped += (sender, e) => SelectCommand?.Execute(title);
                label.GestureRecognizers.Add(tapGestureRecognizer);
                titles.Children.Add(label);
            }

            // Applies the current selection to the new labels, because SelectedIndex may have been
            // set before any labels existed.
            ScrollToCurrentPosition(SelectedIndex);
        }
    }
}
