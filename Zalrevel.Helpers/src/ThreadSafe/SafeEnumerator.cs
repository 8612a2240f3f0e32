/*
 * Holds a read lock on the given ReaderWriterLockSlim for the whole enumeration, from construction
 * until Dispose, and passes every move and read through to the inner enumerator.
 */
namespace Zalrevel.Helpers.ThreadSafe
{
    using System;
    using System.Threading;
    using System.Collections;
    using System.Collections.Generic;

    public class SafeEnumerator<T> : IEnumerator<T>, IDisposable, IEnumerator
    {
        private readonly IEnumerator<T> enumerator;
        private readonly ReaderWriterLockSlim itemsLock;

        public SafeEnumerator(IEnumerator<T> inner, ReaderWriterLockSlim @lock)
        {
            this.enumerator = inner;
            this.itemsLock = @lock;
            // Entering here rather than in MoveNext keeps writers waiting until Dispose; foreach
            // calls Dispose for you.
            this.itemsLock.EnterReadLock();
        }

        public void Dispose() => this.itemsLock.ExitReadLock();

        public bool MoveNext() => this.enumerator.MoveNext();

        public void Reset() => this.enumerator.Reset();

        #region Properties

        public T Current => this.enumerator.Current;

        object IEnumerator.Current => this.Current;

        #endregion
    }
}
