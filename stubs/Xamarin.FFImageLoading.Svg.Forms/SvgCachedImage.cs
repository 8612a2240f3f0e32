// Stand-in of FFImageLoading.Svg.Forms.SvgCachedImage: a CachedImage whose source is an SVG
// (nothing rasterises images on this platform).
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
