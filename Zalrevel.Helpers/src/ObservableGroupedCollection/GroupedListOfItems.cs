/*
 * Holds an observable list of keyed groups and rebuilds it from a flat item list. Items are
 * grouped by a key function. Groups with new keys are added, matching groups are updated in place,
 * and groups whose keys vanished are removed. The result can then be reordered with a comparison.
 * Each behaviour comes from a constructor delegate, and any delegate left null keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Zalrevel.Helpers.ObservableGroupedCollection {
    public class GroupedListOfItems<TKey, TItem> : ObservableCollection<GroupOfItems<TKey, TItem>> {
        private Comparison<GroupOfItems<TKey, TItem>> GroupReorderingFunction { get; }
        /// <summary>
        /// By default the display text is the key passed through Convert.ToString.
        /// </summary>
        private Func<GroupOfItems<TKey, TItem>, string> ToStringFunction { get; } = items => Convert.ToString(items.Key);
        private Func<TKey, TKey, bool> GroupKeyEqualsFunction { get; } = (key1, key2) => Equals(key1, key2);
        private Func<TItem, TItem, bool> ItemEqualsFunction { get; } = (item1, item2) => ReferenceEquals(item1, item2);
        /// <summary>
        /// By default every item maps to default(TKey), so all items land in a single group.
        /// </summary>
        private Func<TItem, TKey> GroupingFunction { get; } = item => default(TKey);


        public GroupedListOfItems(
            Func<GroupOfItems<TKey, TItem>, string> toStringFunction = null,
            Func<TItem, TKey> groupingFunction = null,
            Func<TKey, TKey, bool> groupKeyEqualsFunction = null,
            Func<TItem, TItem, bool> itemEqualsFunction = null,
            Comparison<GroupOfItems<TKey, TItem>> groupReorderingFunction = null)
        {
            if (toStringFunction != null) {
                ToStringFunction = toStringFunction;
            }

            if (groupingFunction != null) {
                GroupingFunction = groupingFunction;
            }

            if (groupKeyEqualsFunction != null) {
                GroupKeyEqualsFunction = groupKeyEqualsFunction;
            }

            if (itemEqualsFunction != null) {
                ItemEqualsFunction = itemEqualsFunction;
            }

            if (groupReorderingFunction != null) {
               GroupReorderingFunction = groupReorderingFunction;
            }
        }

        private void UpdateOnMainThread(List<TItem> ungroupedList) {
            // The collection instance itself is the lock for the whole reconciliation.
            lock (this) {
                var updatedGroups = ungroupedList.GroupBy(item => GroupingFunction(item)).ToList();
                // All three sets are computed from the contents before any change, so groups added
                // below are not then treated as groups to update or remove.
                var newGroups = updatedGroups.Where(updatedGroup => !this.Any(existingGroup => GroupKeyEqualsFunction(updatedGroup.Key, existingGroup.Key))).ToList();
                var groupsToBeUpdated = this.Where(existingGroup => updatedGroups.Any(updatedGroup => GroupKeyEqualsFunction(updatedGroup.Key, existingGroup.Key))).ToList();
                var groupsToBeRemoved = this.Where(existingGroup => !updatedGroups.Any(updatedGroup => GroupKeyEqualsFunction(updatedGroup.Key, existingGroup.Key))).ToList();

                foreach (var newGroup in newGroups) {
                    // Each group is filled through Update before Add, so it is already populated
                    // when it appears in this collection.
                    var group = new GroupOfItems<TKey, TItem>(newGroup.Key, ToStringFunction, ItemEqualsFunction);
                    group.Update(newGroup.ToList());
                    Add(group);
                }
                
                foreach (var groupToBeUpdated in groupsToBeUpdated) {
                    // Single needs exactly one match. If GroupKeyEqualsFunction is looser than the
                    // key comparison GroupBy uses, two groups can match and this throws.
                    var matching = updatedGroups.Single(group => GroupKeyEqualsFunction(group.Key, groupToBeUpdated.Key));
                    groupToBeUpdated.Update(matching.ToList());
                }
                
                foreach (var group in groupsToBeRemoved) {
                    Remove(group);
                }

                // Without a comparison, new groups stay appended at the end in grouping order.
                if (GroupReorderingFunction != null) {
                    var reorderedClone = new List<GroupOfItems<TKey, TItem>>(this);
                    reorderedClone.Sort(GroupReorderingFunction);

                    // Moving each sorted element to position i in turn leaves positions before i
                    // settled. Example: [C,A,B] sorts to [A,B,C]. Moving A from 1 to 0 gives
                    // [A,C,B], moving B from 2 to 1 gives [A,B,C], and C moves from 2 to 2.
                    for (var i = 0; i < reorderedClone.Count; i++) {
                        var oldIndex = IndexOf(reorderedClone[i]);
                        var newIndex = i;
                        Move(oldIndex, newIndex);
                    }
                }
            }
        }
    }
}
