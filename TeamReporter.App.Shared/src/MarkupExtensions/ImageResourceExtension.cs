using Xamarin.Forms;

namespace TeamReporter.App.Shared.MarkupExtensions
{
    /// <summary>
    /// Zalrevel.Life's image resource extension for this assembly: a resource name without an
    /// assembly part is looked up here, e.g. "TeamReporter.App.Shared.Resources.Common.x.png".
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : Zalrevel.Life.ImageResourceExtension
    {
    }
}
