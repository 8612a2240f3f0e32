// Stand-in of MediaManager.Forms' image extensions: a frame from the extractor (PNG bytes) as an
// ImageSource.
using System.IO;
using Xamarin.Forms;

namespace MediaManager.Forms
{
    public static class ImageExtensions
    {
        public static ImageSource ToImageSource(this object image)
        {
            if (image is byte[] bytes)
                return ImageSource.FromStream(() => new MemoryStream(bytes));
            return null;
        }
    }
}
