/*
 * Wraps a SortedList behind a recursive ReaderWriterLockSlim so threads can share one key-ordered
 * dictionary. Reads go through GetSafe, mutations through ExecuteSafeWrite or WriteSafe on that
 * lock, and generic enumeration through a SafeEnumerator given the lock. Both the generic and
 * non-generic dictionary interfaces are implemented, and the non-generic ones cast object keys and
 * values to TKey and TValue. Dispose disposes the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Zalrevel.Helpers.ThreadSafe {
    [Serializable, ComVisible(false), System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    public class SynchronizedSortedList<TKey, TValue> : ICollection<KeyValuePair<TKey, TValue>>, IDictionary<TKey, TValue>, IReadOnlyCollection<KeyValuePair<TKey, TValue>>, IDictionary, IDisposable {
        /// <summary>
        /// Captured from the constructing thread, and null on threads that have no synchronization
        /// context.
        /// </summary>
        protected readonly SynchronizationContext _context;

        // Recursive, so a read such as Count inside a foreach, which holds the read lock, takes it
        // again.
        protected readonly ReaderWriterLockSlim _itemsLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        /// <summary>
        /// Keeps entries ordered by TKey's default comparer, since the constructor passes none.
        /// </summary>
        protected readonly SortedList<TKey, TValue> _items;

        protected readonly object _lock = new object();

        [NonSerialized]
        protected object _syncRoot;

        private readonly SimpleMonitor _monitor = new SimpleMonitor();

        public SynchronizedSortedList() {
            _context = SynchronizationContext.Current;
            _items = new SortedList<TKey, TValue>();
        }

        /// <summary>
        /// After this, any member that touches the lock throws ObjectDisposedException.
        /// </summary>
        public void Dispose() => _itemsLock.Dispose();

        public int Count => _itemsLock.GetSafe(() => _items.Count);

        IEnumerator IEnumerable.GetEnumerator() => new SafeEnumerator<KeyValuePair<TKey, TValue>>(_items.GetEnumerator(), _itemsLock);

        /// <summary>
        /// The lock covers only creating this enumerator, so iterating it runs outside the lock.
        /// </summary>
        IDictionaryEnumerator IDictionary.GetEnumerator() => _itemsLock.GetSafe(() => (IDictionaryEnumerator) _items.GetEnumerator());

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => new SafeEnumerator<KeyValuePair<TKey, TValue>>(_items.GetEnumerator(), _itemsLock);

        /// <summary>
        /// The getter throws KeyNotFoundException for an absent key, and the setter adds a missing
        /// key or replaces an existing value.
        /// </summary>
        public TValue this[TKey key] {
            get => _itemsLock.GetSafe(() => this._items[key]);
            set => _itemsLock.ExecuteSafeWrite(() => this._items[key] = value);
        }

        public object this[object key] {
            // Keys or values of the wrong type throw InvalidCastException at the cast.
            get => _itemsLock.GetSafe(() => _items[(TKey) key]);
            set => _itemsLock.ExecuteSafeWrite(() => _items[(TKey) key] = (TValue) value);
        }

        public IComparer<TKey> Comparer => _itemsLock.GetSafe(() => _items.Comparer);

        public int Capacity {
            get => _itemsLock.GetSafe(() => _items.Capacity);
            set => _itemsLock.ExecuteSafeWrite(() => _items.Capacity = value);
        }

        /// <summary>
        /// Returns the inner list's live key view. The lock covers only fetching it, not later
        /// reads through it.
        /// </summary>
        public IList<TKey> Keys => _itemsLock.GetSafe(() => _items.Keys);

        ICollection<TKey> IDictionary<TKey, TValue>.Keys => _itemsLock.GetSafe(() => _items.Keys);

        ICollection IDictionary.Keys => _itemsLock.GetSafe(() => _items.Keys) as ICollection;

        ICollection<TValue> IDictionary<TKey, TValue>.Values => _itemsLock.GetSafe(() => _items.Values);

        /// <summary>
        /// Like Keys, this is a live view that is guarded only while it is fetched.
        /// </summary>
        public IList<TValue> Values => _itemsLock.GetSafe(() => _items.Values);

        ICollection IDictionary.Values => _itemsLock.GetSafe(() => _items.Values) as ICollection;

        public bool IsReadOnly => false;

        public bool IsSynchronized => true;

        /// <summary>
        /// The value is computed once and cached. SortedList implements non-generic ICollection, so
        /// its own SyncRoot is reused. The CompareExchange branch installs a fresh object only if
        /// none is set yet.
        /// </summary>
        public object SyncRoot {
            get {
                if (_syncRoot != null)
                    return _syncRoot;

                _itemsLock.EnterReadLock();
                try {
                    if (_items is ICollection c) {
                        _syncRoot = c.SyncRoot;
                    }
                    else {
                        Interlocked.CompareExchange(ref _syncRoot, new object(), null);
                    }
                }
                finally {
                    _itemsLock.ExitReadLock();
                }

                return _syncRoot;
            }
        }

        public bool IsFixedSize => false;

        /// <summary>
        /// A duplicate key throws ArgumentException, as SortedList.Add does.
        /// </summary>
        public void Add(TKey key, TValue value) => _itemsLock.ExecuteSafeWrite(() => _items.Add(key, value));

        public void Add(KeyValuePair<TKey, TValue> item) => _itemsLock.ExecuteSafeWrite(() => _items.Add(item.Key, item.Value));

        public void Add(object key, object value) => _itemsLock.ExecuteSafeWrite(() => _items.Add((TKey) key, (TValue) value));

        public void Clear() => _itemsLock.ExecuteSafeWrite(() => _items.Clear());

        public bool ContainsKey(TKey key) => _itemsLock.GetSafe(() => _items.ContainsKey(key));

        public bool ContainsValue(TValue value) => _itemsLock.GetSafe(() => _items.ContainsValue(value));

        public bool Contains(KeyValuePair<TKey, TValue> item) => _itemsLock.GetSafe(() => _items.Contains(item));

        public bool Contains(object key) => _itemsLock.GetSafe(() => _items.ContainsKey((TKey) key));

        public int IndexOfKey(TKey key) => _itemsLock.GetSafe(() => _items.IndexOfKey(key));

        public int IndexOfValue(TValue value) => _itemsLock.GetSafe(() => _items.IndexOfValue(value));

        /// <summary>
        /// Returns false when the key was not present.
        /// </summary>
        public bool Remove(TKey key) => _itemsLock.WriteSafe(() => _items.Remove(key));

        public bool Remove(KeyValuePair<TKey, TValue> item) => _itemsLock.WriteSafe(() => _items.Remove(item.Key));

        public void Remove(object key) => _itemsLock.ExecuteSafeWrite(() => _items.Remove((TKey) key));

        /// <summary>
        /// The index is the position in key order, and an out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void RemoveAt(int index) => _itemsLock.ExecuteSafeWrite(() => _items.RemoveAt(index));

        public void TrimExcess() => _itemsLock.ExecuteSafeWrite(() => _items.TrimExcess());

        /// <summary>
        /// Takes the read lock directly rather than through GetSafe, because a lambda cannot assign
        /// an out parameter.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value) {
            _itemsLock.EnterReadLock();
            try {
                return _items.TryGetValue(key, out value);
            }
            finally {
                _itemsLock.ExitReadLock();
            }
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
            // The snapshot is taken under the read lock, and the array is filled after the lock is
            // released, starting at arrayIndex.
            var itemz = _itemsLock.GetSafe(() => _items.ToArray());
            for (var i = 0; i < itemz.Length; i++) {
                array.SetValue(itemz[i], arrayIndex + i);
            }
        }

        public void CopyTo(Array array, int index) {
            // This follows the same snapshot-then-copy steps as the generic overload. Example:
            // three entries with index 2 fill slots 2, 3 and 4, so the array needs length at least
            // 5, or SetValue throws.
            var itemz = _itemsLock.GetSafe(() => _items.ToArray());
            for (var i = 0; i < itemz.Length; i++) {
                array.SetValue(itemz[i], index + i);
            }
        }
    }
}
