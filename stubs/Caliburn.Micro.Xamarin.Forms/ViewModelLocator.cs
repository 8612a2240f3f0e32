// Stand-in of Caliburn.Micro.Xamarin.Forms.ViewModelLocator: keeps the naming rules that map a
// view's namespace (and type-name suffix) to the namespace its view model is looked up in.
using System.Collections.Generic;

namespace Caliburn.Micro.Xamarin.Forms
{
    public static class ViewModelLocator
    {
        private static readonly List<(string ViewNamespace, string ViewModelNamespace, string ViewSuffix)> namespaceMappings = new List<(string, string, string)>();

        public static IReadOnlyList<(string ViewNamespace, string ViewModelNamespace, string ViewSuffix)> NamespaceMappings => namespaceMappings;

        public static void AddNamespaceMapping(string nsSource, string nsTarget, string viewSuffix = "View")
        {
            namespaceMappings.Add((nsSource, nsTarget, viewSuffix));
        }
    }
}
