/*
 * Runs a delegate under a read or write lock of a ReaderWriterLockSlim and releases the lock in a
 * finally block, so an exception from the delegate still frees it. It also copies a sequence into
 * a new list.
 */
namespace Zalrevel.Helpers.ThreadSafe
{
    using System;
    using System.Threading;
    using System.Collections.Generic;

    public static class SafeExtensions
    {
        public static T GetSafe<T>(this ReaderWriterLockSlim itemLock, Func<T> action)
        {
            // This call sits before the try, so if entering fails the finally does not run and the
            // lock is not exited.
            itemLock.EnterReadLock();
            try
            {
                // The delegate's result is returned while the lock is held, and the lock is
                // released after the value is produced.
                return action();
            }
            finally
            {
                itemLock.ExitReadLock();
            }
        }

        public static T WriteSafe<T>(this ReaderWriterLockSlim itemLock, Func<T> action)
        {
            // Writers get exclusive access, so this waits until all readers and writers have left.
            itemLock.EnterWriteLock();
            try
            {
                return action();
            }
            finally
            {
                itemLock.ExitWriteLock();
            }
        }

        public static void ExecuteSafeRead(this ReaderWriterLockSlim itemLock, Action action)
        {
            itemLock.EnterReadLock();
            try
            {
                action();
            }
            finally
            {
                itemLock.ExitReadLock();
            }
        }

        public static void ExecuteSafeWrite(this ReaderWriterLockSlim itemLock, Action action)
        {
            itemLock.EnterWriteLock();
            try
            {
                action();
            }
            finally
            {
                itemLock.ExitWriteLock();
            }
        }

        public static IList<T> ToSafeList<T>(this IEnumerable<T> source)
        {
            // A null source throws before anything is enumerated, and an empty source gives an
            // empty list.
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // The copy is a new List, so later changes to source do not show in it, and no lock is
            // taken while source is read.
            var result = new List<T>();
            foreach (var item in source)
                result.Add(item);

            return result;
        }
    }
}
