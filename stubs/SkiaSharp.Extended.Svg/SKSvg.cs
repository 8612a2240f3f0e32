// Stand-in of SkiaSharp.Extended.Svg.SKSvg: loads an SVG document into an SKPicture through the
// served Svg.Skia.
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        private readonly global::Svg.Skia.SKSvg svg = new global::Svg.Skia.SKSvg();

        /// <summary>
        /// The picture of the last loaded document, or null before a load.
        /// </summary>
        public SKPicture Picture { get; private set; }

        /// <summary>
        /// As in SkiaSharp.Extended.Svg, the picture's CullRect is the document's canvas (its
        /// size or viewBox); Svg.Skia's own picture is cut to what is drawn, so it is recorded
        /// again on the canvas, with a clip that keeps the bounds even for an empty document.
        /// </summary>
        public SKPicture Load(Stream stream)
        {
            var content = svg.Load(stream);
            var canvasRect = svg.Model.CullRect;
            var bounds = new SKRect(canvasRect.Left, canvasRect.Top, canvasRect.Right, canvasRect.Bottom);
            using (var recorder = new SKPictureRecorder())
            {
                var canvas = recorder.BeginRecording(bounds);
                canvas.ClipRect(bounds);
                if (content != null)
                    canvas.DrawPicture(content);
                Picture = recorder.EndRecording();
            }

            return Picture;
        }
    }
}
