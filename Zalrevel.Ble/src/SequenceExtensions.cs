using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Zalrevel.Ble
{
    public static class SequenceExtensions
    {
        /// <summary>
        /// Adds the item, then drops the oldest items until at most maxLength remain.
        /// </summary>
        public static void Enqueue<T>(this ConcurrentQueue<T> queue, T item, int maxLength)
        {
            queue.Enqueue(item);
            while (queue.Count > maxLength && queue.TryDequeue(out _))
            {
            }
        }

        /// <summary>
        /// The item at index, or defaultValue when the list is null or too short.
        /// </summary>
        public static T GetOrDefault<T>(this IList<T> list, int index, T defaultValue)
        {
            return list != null && index >= 0 && index < list.Count ? list[index] : defaultValue;
        }

        /// <summary>
        /// Whether the set of flags contains the given one.
        /// </summary>
        public static bool HasFlag<T>(this IEnumerable<T> flags, T flag)
        {
            return flags.Contains(flag);
        }
    }
}
