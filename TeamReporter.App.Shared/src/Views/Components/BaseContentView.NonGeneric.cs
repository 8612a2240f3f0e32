using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components
{
    /// <summary>
    /// The base of the app's views. A view counts as shown while it sits in a visual tree:
    /// OnViewAppeared runs when it gets a parent and OnViewDisappeared when it loses it.
    /// </summary>
    public abstract class BaseContentView : ContentView
    {
        private bool isViewAppeared;

        protected virtual void OnViewAppeared()
        {
        }

        protected virtual void OnViewDisappeared()
        {
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (Parent != null && !isViewAppeared)
            {
                isViewAppeared = true;
                OnViewAppeared();
            }
            else if (Parent == null && isViewAppeared)
            {
                isViewAppeared = false;
                OnViewDisappeared();
            }
        }
    }
}
