/*
 * Builds names for resources embedded in the shared assembly, each rooted at that assembly's
 * simple name plus ".Resources", and opens them as streams, SVG resource URIs or image sources.
 * Only GetEmbeddedResourceAsStream and GetShocklinkImageSource touch an assembly's contents; the
 * other two methods only compose strings.
 */
using System.IO;
using System.Reflection;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Helpers
{
    public static class EmbeddedResourceHelper
    {
        public static string GetEmbeddedResource(string fileName)
        {
            return AssemblyResourceFolder + "." + fileName;
        }

        public static Stream GetEmbeddedResourceAsStream(string fileName)
        {
            var assembly = typeof(EmbeddedResourceHelper).GetTypeInfo().Assembly;
            return assembly.GetManifestResourceStream(AssemblyResourceFolder + "." + fileName);
        }

        public static string GetSvgSource(string svgName)
        {
            return "resource://" + (AssemblyResourceFolder + "." + svgName) + ".svg";
        }

        public static ImageSource GetShocklinkImageSource(string id)
        {
            return ImageSource.FromResource("TeamReporter.App.Shared.Resources.RecordingSessionModule." + id, assembly);
        }

        private static string AssemblyResourceFolder =>
            $"{typeof(EmbeddedResourceHelper).Assembly.GetName().Name}.Resources";

        /// <summary>
        /// Taken from App's assembly, whereas AssemblyResourceFolder reads this helper's own
        /// assembly, so the fixed prefix in GetShocklinkImageSource must match resource names in
        /// App's assembly.
        /// </summary>
        private static Assembly assembly = typeof(App).GetTypeInfo().Assembly;
    }
}
