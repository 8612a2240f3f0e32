/*
 * Checks a CustomEntry as an email address and styles it in one of three states: empty (neutral
 * border, no message), valid (good border) or invalid (warning border and background, message
 * shown). Text changes wait for a two-second pause and reach CustomEntryTextChanged on the
 * synchronization context captured when the behavior attaches. The subscription lasts until
 * detach.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Behaviours
{
    public class EmailValidationBehavior : BehaviorBase<CustomEntry>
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
            // Stops deliveries once the behavior leaves the entry.
            textChanges.Dispose();
            base.OnDetachingFrom(bindable);
        }

        void CustomEntryTextChanged(string emailValidatedText)
        {
            // Empty input counts as not yet entered: it is invalid, but it gets no warning styling
            // or message.
            if (string.IsNullOrEmpty(emailValidatedText))
            {
                AssociatedObject.IsExceptionMessageVisible = false;
                AssociatedObject.IsValid = false;
                AssociatedObject.BorderColor = StyleHelper.GetColor("ColorDisabledButton");
                AssociatedObject.BackgroundColor = StyleHelper.GetColor("ColorWhite");
                AssociatedObject.BorderWidth = 1;
            }
            else if (ValidationHelper.ValidateEmail(emailValidatedText))
            {
                AssociatedObject.IsExceptionMessageVisible = false;
                AssociatedObject.IsValid = true;
                AssociatedObject.BorderColor = StyleHelper.GetColor("ColorGood");
                AssociatedObject.BackgroundColor = StyleHelper.GetColor("ColorWhite");
                AssociatedObject.BorderWidth = 2;
            }
            else
            {
                AssociatedObject.IsExceptionMessageVisible = true;
                AssociatedObject.IsValid = false;
                AssociatedObject.BorderColor = StyleHelper.GetColor("ColorWarning");
                AssociatedObject.BackgroundColor = StyleHelper.GetColor("ColorWarningBackground");
                AssociatedObject.BorderWidth = 2;
            }
        }
    }
}
