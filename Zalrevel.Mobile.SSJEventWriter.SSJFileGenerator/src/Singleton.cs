/*
 * Gives each TClass one shared instance, created on first read of Default through
 * Activator.CreateInstance; the Lazy is thread-safe, so concurrent first reads still build only
 * one.
 */
using System;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator
{
    public abstract class Singleton<TClass> where TClass : new()
    {
        // Lazy Singleton
        private static readonly Lazy<TClass> _default = new Lazy<TClass>(Factory, true);
        private static TClass Factory() => Activator.CreateInstance<TClass>();
        public static TClass Default => _default.Value;
    }
}
