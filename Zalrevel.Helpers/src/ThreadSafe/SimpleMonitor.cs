/*
 * Counts open scopes: Enter adds one, Dispose removes one, and Busy stays true while any remain.
 */
namespace Zalrevel.Helpers.ThreadSafe
{
    using System;

    internal class SimpleMonitor : IDisposable
    {
        private int _busyCount;

        public bool Busy => this._busyCount > 0;

        public void Enter() => ++this._busyCount;

        public void Dispose() => --this._busyCount;
    }
}
