/*
 * Draws a row of equal-width segments, one grid column each, and highlights the segment whose
 * index matches IndexOfSelectedSegment. Each segment is a BoxView inside a StackLayout whose
 * one-unit padding shows SegmentBorderColor as a border. BuildComponent rebuilds all children and
 * columns when SegmentsCount is reported changed or when the binding context changes. The selected
 * index and SegmentColor reach existing segments through a binding and a data trigger, without a
 * rebuild. For example, with four segments and index 2, each column takes a quarter of the width,
 * the third is drawn in SelectedSegmentColor and the rest in SegmentColor.
 */
using System.Collections.Specialized;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class SeekBar : Grid
    {
        /// <summary>
        /// Registers ItemsSourceChanging as the property-changing callback, so it runs before the
        /// new count is stored.
        /// </summary>
        public static readonly BindableProperty SegmentsCountProperty = BindableProperty.Create(nameof(SegmentsCount), typeof(int), typeof(SeekBar),
            0, BindingMode.TwoWay, null, null, ItemsSourceChanging);

        public static readonly BindableProperty IndexOfSelectedSegmentProperty = BindableProperty.Create(nameof(IndexOfSelectedSegment), typeof(int), typeof(SeekBar),
            0, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty SegmentColorProperty = BindableProperty.Create(nameof(SegmentColor), typeof(Color), typeof(SeekBar),
            Color.Gray, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty SelectedSegmentColorProperty = BindableProperty.Create(nameof(SelectedSegmentColor), typeof(Color), typeof(SeekBar),
            Color.White, BindingMode.TwoWay, null, null);

        public static readonly BindableProperty SegmentBorderColorProperty = BindableProperty.Create(nameof(SegmentBorderColor), typeof(Color), typeof(SeekBar),
            Color.Black, BindingMode.TwoWay, null, null);

        /// <summary>
        /// Zero padding and spacing let the segments touch, and the single row created here is the
        /// one every segment is placed in.
        /// </summary>
        public SeekBar()
        {
            Padding = new Thickness(0);
            RowSpacing = 0;
            ColumnSpacing = 0;
            RowDefinitions.Add(new RowDefinition());
            HeightRequest = 20;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public int SegmentsCount
        {
            get => (int)GetValue(SegmentsCountProperty);
            set
            {
                if (SegmentsCount == value) return;
                SetValue(SegmentsCountProperty, value);
                OnPropertyChanged(nameof(SegmentsCount));
            }
        }

        public int IndexOfSelectedSegment
        {
            get => (int)GetValue(IndexOfSelectedSegmentProperty);
            set
            {
                if (IndexOfSelectedSegment == value) return;
                SetValue(IndexOfSelectedSegmentProperty, value);
                OnPropertyChanged(nameof(IndexOfSelectedSegment));
            }
        }

        public Color SegmentColor
        {
            get => (Color)GetValue(SegmentColorProperty);
            set
            {
                if (SegmentColor == value) return;
                SetValue(SegmentColorProperty, value);
                OnPropertyChanged(nameof(SegmentColor));
            }
        }

        public Color SelectedSegmentColor
        {
            get => (Color)GetValue(SelectedSegmentColorProperty);
            set
            {
                if (SelectedSegmentColor == value) return;
                SetValue(SelectedSegmentColorProperty, value);
                OnPropertyChanged(nameof(SelectedSegmentColor));
            }
        }

        public Color SegmentBorderColor
        {
            get => (Color)GetValue(SegmentBorderColorProperty);
            set
            {
                if (SegmentBorderColor == value) return;
                SetValue(SegmentBorderColorProperty, value);
                OnPropertyChanged(nameof(SegmentBorderColor));
            }
        }

        /// <summary>
        /// Only a SegmentsCount change rebuilds. SelectedSegmentColor and SegmentBorderColor are
        /// copied into the segments at build time, so a change to either shows only after the next
        /// rebuild.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SegmentsCountProperty.PropertyName ||
                propertyName == SegmentsCountProperty.PropertyName)
            {
                BuildComponent();
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BuildComponent();
        }

        /// <summary>
        /// Moves the OnSegmentCountChanged handler from the old value to the new one when either
        /// raises collection-change events, so such a source rebuilds the bar on each change.
        /// </summary>
        private static void ItemsSourceChanging(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue != null && oldValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)oldValue).CollectionChanged -= (bindable as SeekBar).OnSegmentCountChanged;
            }
            if (newValue != null && newValue is INotifyCollectionChanged)
            {
                ((INotifyCollectionChanged)newValue).CollectionChanged += (bindable as SeekBar).OnSegmentCountChanged;
            }
        }

        private void OnSegmentCountChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            BuildComponent();
        }

        private void BuildComponent()
        {
            // A count of zero or less leaves the grid as it is, keeping whatever segments were
            // built before.
            if (SegmentsCount > 0)
            {
                Children.Clear();
                // Columns are cleared and recreated so that a smaller count leaves no extra
                // columns behind.
                ReCreateColumns();
                for (var i = 0; i < SegmentsCount; i++)
                {
                    var border = new StackLayout
                    {
                        BackgroundColor = SegmentBorderColor,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Padding = new Thickness(1)
                    };

                    var segment = new BoxView
                    {
                        BackgroundColor = SegmentColor,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };
                    // The binding keeps the segment in step with later SegmentColor changes.
                    segment.SetBinding(BoxView.BackgroundColorProperty, new Binding(nameof(SegmentColor), source: this));

                    // While IndexOfSelectedSegment equals i, the trigger's setter overrides the
                    // bound color. When the index moves away, the setter is undone and the bound
                    // SegmentColor shows again. An index outside 0 to SegmentsCount-1 highlights
                    // no segment.
                    segment.Triggers.Add(new DataTrigger(typeof(BoxView))
                    {
                        Binding = new Binding(nameof(IndexOfSelectedSegment), source: this),
                        Value = i,
                        Setters =
                    {
                        new Setter{ Property = BoxView.BackgroundColorProperty, Value = SelectedSegmentColor }
                    }
                    });

                    border.Children.Add(segment);
                    Grid.SetRow(border, 0);
                    Grid.SetColumn(border, i);
                    Children.Add(border);
                }
            }
        }

        private void ReCreateColumns()
        {
            // Star widths split the width evenly, so with five segments each column gets a fifth.
            ColumnDefinitions.Clear();
            for (var i = 0; i < SegmentsCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = GridLength.Star
                });
            }
        }
    }
}
