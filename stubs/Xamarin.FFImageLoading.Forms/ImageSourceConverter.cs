// Stand-in of FFImageLoading.Forms.ImageSourceConverter: "resource://name" reads the embedded
// resource of that name from the loaded assemblies (or the one named by "?assembly="); any other
// text is handed to Xamarin.Forms' own converter (addresses and files). As in the library, a
// missing resource shows up when the image is loaded (no stream), not here.
using System;
using System.Linq;
using System.Web;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value == null || !value.StartsWith("resource://", StringComparison.OrdinalIgnoreCase))
                return new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString(value);

            var parts = value.Substring("resource://".Length).Split('?');
            var name = parts[0];
            var assemblyName = parts.Length > 1 ? HttpUtility.ParseQueryString(parts[1])["assembly"] : null;
            return ImageSource.FromStream(() => AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && (assemblyName == null || a.GetName().Name == assemblyName))
                .Select(a => a.GetManifestResourceStream(name))
                .FirstOrDefault(stream => stream != null));
        }
    }
}
