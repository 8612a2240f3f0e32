// Stand-in of Java.Lang.Object (Mono.Android): the base of the Android objects and callbacks of this
// stand-in. There is no Java VM here, so an object is a plain .NET object and holds no handle.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// The runtime class, used by callers to reach methods that Android does not make public.
        /// </summary>
        public Class Class => new Class(GetType());

        /// <summary>
        /// Releases the peer of the Java object; without a Java VM there is nothing to release.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
