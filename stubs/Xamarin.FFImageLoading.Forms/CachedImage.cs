// Stand-in of FFImageLoading.Forms.CachedImage: Xamarin.Forms' Image (its Source, SourceProperty
// and layout); there is no image cache on this platform.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
