// Stand-in for Xamarin.Essentials.FeatureNotSupportedException.
using System;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Lacks the parameterless constructor.
    /// </summary>
    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }
}
