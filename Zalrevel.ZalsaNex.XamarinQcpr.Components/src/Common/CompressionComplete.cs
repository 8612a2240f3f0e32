/*
 * Data object for ICompressionComplete; the maximum compression depth defaults to 60 and
 * incomplete release to false.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common
{
    public class CompressionComplete : ICompressionComplete
    {
        public bool IncompleteRelease { get; set; }
        public int MaxCompressionDepth { get; set; } = 60;
    }
}
