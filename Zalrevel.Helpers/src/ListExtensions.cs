using System;
using System.Collections.Generic;

namespace Zalrevel.Helpers
{
    /// <summary>
    /// Brings a list into the order and content of a source in place: matching items keep their
    /// instance (and are moved where needed), missing ones are created and inserted, the rest are
    /// removed. An observable list so raises adds, moves and removes instead of a reset.
    /// </summary>
    public static class ListExtensions
    {
        public static void UpdateFrom<T>(this IList<T> target, IEnumerable<T> source, Func<T, T, bool> equals = null)
        {
            equals ??= (item1, item2) => EqualityComparer<T>.Default.Equals(item1, item2);
            target.UpdateFrom(source, (sourceItem, targetItem) => equals(sourceItem, targetItem), sourceItem => sourceItem);
        }

        public static void UpdateFrom<TTarget, TSource>(this IList<TTarget> target,
                                                        IEnumerable<TSource> source,
                                                        Func<TSource, TTarget, bool> areTheSame,
                                                        Func<TSource, TTarget> create)
        {
            var index = 0;
            foreach (var sourceItem in source)
            {
                // Only the not yet placed part of the list is searched, so each item is matched once.
                var found = -1;
                for (var i = index; i < target.Count; i++)
                {
                    if (!areTheSame(sourceItem, target[i]))
                        continue;

                    found = i;
                    break;
                }

                if (found < 0)
                {
                    target.Insert(index, create(sourceItem));
                }
                else if (found != index)
                {
                    var item = target[found];
                    target.RemoveAt(found);
                    target.Insert(index, item);
                }

                index++;
            }

            while (target.Count > index)
                target.RemoveAt(target.Count - 1);
        }
    }
}
