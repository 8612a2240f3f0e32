/*
 * Declares a service that returns a thumbnail ImageSource for a URL at a usecond position.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Services
{
    public interface IFrameGrabberService
    {
        ImageSource GenerateThumbImage(string url, long usecond);
    }
}
