// Stand-in of PanCardView.Extensions: the count of a non-generic sequence, which the app takes of
// Enum.GetValues.
using System.Collections;

namespace PanCardView.Extensions
{
    public static class EnumerableExtensions
    {
        public static int Count(this IEnumerable source)
        {
            if (source is ICollection collection)
                return collection.Count;

            var count = 0;
            foreach (var _ in source)
                count++;
            return count;
        }
    }
}
