using System;
using LibVLCSharp.Shared;

namespace TeamReporter.App.Shared.Services
{
    /// <summary>
    /// Keeps one LibVLC instance for the whole app, so players made by pages share it instead of
    /// loading the native library and its plugins on every page. It is created on first use and
    /// disposed with the container that owns this manager.
    /// </summary>
    public class LibVLCLifeCycleManager : IDisposable
    {
        private readonly object padlock = new object();
        private LibVLC libVLC;

        public LibVLC LibVLC
        {
            get
            {
                lock (padlock)
                {
                    return libVLC ?? (libVLC = new LibVLC());
                }
            }
        }

        public void Dispose()
        {
            lock (padlock)
            {
                libVLC?.Dispose();
                libVLC = null;
            }
        }
    }
}
