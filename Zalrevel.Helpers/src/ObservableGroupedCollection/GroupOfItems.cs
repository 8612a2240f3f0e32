/*
 * An observable collection of items sharing one key, which serves as a group for IGrouping
 * consumers. Its display text comes from a supplied function, and Update reconciles its contents
 * with a new list using an item-equality function, reference equality by default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Zalrevel.Helpers.ObservableGroupedCollection {
    public class GroupOfItems<TKey, TItem> : ObservableCollection<TItem>, IGrouping<TKey, TItem>, IKeyStringable {
        private Func<GroupOfItems<TKey, TItem>, string> ToStringFunction { get; }
        private Func<TItem, TItem, bool> ItemEqualsFunction { get; } = (item1, item2) => ReferenceEquals(item1, item2);

        public GroupOfItems(TKey key, 
            Func<GroupOfItems<TKey, TItem>, string> toStringFunction,
            Func<TItem, TItem, bool> itemEqualsFunction = null)
        {
            ToStringFunction = toStringFunction;
            Key = key;
            if (itemEqualsFunction != null) {
                ItemEqualsFunction = itemEqualsFunction;
            }
        }

        /// <summary>
        /// This constructor takes no equality function, so Update on groups built here compares
        /// items by reference.
        /// </summary>
        public GroupOfItems(TKey key, IEnumerable<TItem> items, Func<GroupOfItems<TKey, TItem>, string> toStringFunction)
        {
            ToStringFunction = toStringFunction;
            Key = key;
            foreach (var item in items) {
                Add(item);
            }
        }

        public void Update(IList<TItem> updatedItems) {
            // Passes the stored equality function to the UpdateFrom extension.
            this.UpdateFrom(updatedItems, ItemEqualsFunction);
        }

        public TKey Key { get; }

        public override string ToString()
        {
            return ToStringFunction?.Invoke(this) ?? base.ToString();
        }

        /// <summary>
        /// Gives the same text as ToString: the supplied function's result, or the base ToString
        /// when the function is null or returns null.
        /// </summary>
        public string KeyAsString => ToStringFunction?.Invoke(this) ?? base.ToString();
    }
}
