/*
 * Registers collections with Xamarin.Forms so that bindings can read and change them from other
 * threads, with each access serialized by a lock.
 */
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Zalrevel.Life
{
    public static class ThreadSafeObservableCollectionExtension
    {
        public static void EnableCollectionSynchronization(this IEnumerable collection)
        {
            BindingBase.EnableCollectionSynchronization(collection, null, ObservableCollectionCallback);
        }
        
        public static void DisableCollectionSynchronization(this IEnumerable collection)
        {
            BindingBase.DisableCollectionSynchronization(collection);
        }
        
        private static void ObservableCollectionCallback(IEnumerable collection, object context, System.Action accessMethod, bool writeaccess)
        {
            // The lock is taken on the collection instance itself, so other code that locks the
            // same collection is excluded too. Reads and writes take the same lock because
            // writeaccess is ignored.
            lock (collection)
            {
                accessMethod?.Invoke();
            }
        }
    }
}
