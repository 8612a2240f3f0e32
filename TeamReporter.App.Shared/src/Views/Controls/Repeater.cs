/*
 * Builds one child view per item in ItemsSource and stacks them. Changing ItemsSource or
 * ItemTemplate clears every child and builds them all again. When the source reports its changes,
 * each change also triggers a full rebuild, run on the main thread. Because each view is created
 * anew on every rebuild, state kept inside a child view does not survive a change.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    /// <summary>
    /// A stack of one view per item of ItemsSource, made from ItemTemplate. The template may give
    /// a view or a ViewCell, whose View is used. A collection that reports its changes is shown
    /// again after each change.
    /// </summary>
    public class Repeater : StackLayout
    {
        /// <summary>
        /// The change handler gets both the old and the new value, so it can move the change
        /// subscription from one collection to the other.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Repeater)bindable).OnItemsSourceChanged(oldValue as IEnumerable, newValue as IEnumerable));

        /// <summary>
        /// Replacing the template rebuilds every child with the new template.
        /// </summary>
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Repeater), null,
                propertyChanged: (bindable, oldValue, newValue) => ((Repeater)bindable).Populate());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // Unsubscribing from the old collection stops its later changes from rebuilding this
            // stack.
            if (oldValue is INotifyCollectionChanged oldCollection)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }

            if (newValue is INotifyCollectionChanged newCollection)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }

            Populate();
        }

        /// <summary>
        /// Ignores the kind of change and rebuilds everything; the rebuild is queued on the main
        /// thread because Children must be changed there and the collection may change on another
        /// thread.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(Populate);
        }

        /// <summary>
        /// Clears the children before the null checks, so a missing source or template leaves the
        /// stack empty.
        /// </summary>
        private void Populate()
        {
            Children.Clear();

            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            foreach (var item in ItemsSource)
            {
                // A DataTemplateSelector is asked for each item separately, so different items can
                // use different templates.
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                var content = template.CreateContent();
                // Content that is neither a View nor a ViewCell holding a View is skipped, so that
                // item gets no child.
                var view = content is ViewCell cell ? cell.View : content as View;
                if (view == null)
                {
                    continue;
                }

                // Each child binds to its own item, so bindings in the template resolve against
                // that item.
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
