/*
 * Marks a CustomEntry valid once it holds at least one non-whitespace character and restyles its
 * border. Text changes wait for a two-second pause and are handled on the synchronization context
 * captured at attach time, until detach disposes the subscription.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Behaviours
{
    public class NameInputValidationBehavior: BehaviorBase<CustomEntry>
    {
        IDisposable textChanges;
        protected override void OnAttachedTo(CustomEntry bindable)
        {

            textChanges = Observable.FromEventPattern<TextChangedEventArgs>(bindable, nameof(CustomEntry.TextChanged))
            .Select(x => (x.Sender as CustomEntry)?.Text)
            .Throttle(TimeSpan.FromSeconds(2))
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(CustomEntryTextChanged);

            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(CustomEntry bindable)
        {
            textChanges.Dispose();
            base.OnDetachingFrom(bindable);
        }

        void CustomEntryTextChanged(string nameValidatedText)
        {
            // Whitespace-only input such as "   " counts as empty here and leaves the entry
            // invalid with the thin neutral border.
            if (string.IsNullOrWhiteSpace(nameValidatedText))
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
