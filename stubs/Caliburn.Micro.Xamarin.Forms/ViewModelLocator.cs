// Stand-in of Caliburn.Micro.Xamarin.Forms.ViewModelLocator: the naming rule is taken and nothing
// more, since nothing here looks a view model up through Caliburn (the app's own ViewModelLocator
// finds its view models).
namespace Caliburn.Micro.Xamarin.Forms
{
    public static class ViewModelLocator
    {
        public static void AddNamespaceMapping(string nsSource, string nsTarget, string viewSuffix = "View")
        {
        }
    }
}
