/*
 * Marks a CustomEditor valid once its text is non-empty and restyles its border. Text-change
 * events become a stream of the editor's text that waits for typing to pause and is handled by
 * CustomEntryTextChanged on the synchronization context captured at attach time.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Behaviours
{
    public class EditorInputValidationBehavior : BehaviorBase<CustomEditor>
    {
        IDisposable textChanges;
        protected override void OnAttachedTo(CustomEditor bindable)
        {

            // Throttle passes on only the latest text after 200 ms without further changes, so a
            // burst of keystrokes yields a single check.
            textChanges = Observable.FromEventPattern<TextChangedEventArgs>(bindable, nameof(CustomEditor.TextChanged))
            .Select(x => (x.Sender as CustomEditor)?.Text)
            .Throttle(TimeSpan.FromMilliseconds(200))
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(CustomEntryTextChanged);

            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(CustomEditor bindable)
        {
            // Ending the subscription stops late callbacks from restyling an editor that has been
            // detached.
            textChanges.Dispose();
            base.OnDetachingFrom(bindable);
        }

        void CustomEntryTextChanged(string inputText)
        {
            // Whitespace-only text such as "  " passes this check and counts as valid.
            if (string.IsNullOrEmpty(inputText))
            {
                AssociatedObject.IsValid = false;
                AssociatedObject.BorderColor = StyleHelper.GetColor("ColorDisabledButton");
                AssociatedObject.BorderWidth = 1;
                return;
            }

            AssociatedObject.IsValid = true;
            AssociatedObject.BorderColor = StyleHelper.GetColor("ColorGood");
            AssociatedObject.BorderWidth = 2;
        }
    }
}
