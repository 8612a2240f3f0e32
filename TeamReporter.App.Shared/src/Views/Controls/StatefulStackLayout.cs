/*
 * A plain StackLayout subclass whose constructor adds no behavior.
 */
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class StatefulStackLayout : StackLayout
    {
        public StatefulStackLayout() { }
    }
}
