/*
 * Hooks a bindable Command to a named event of the view it is attached to. It finds the event by
 * reflection and unhooks it on detach.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Behaviours
{
    /// <summary>
    /// Runs Command when the element raises the event named by EventName (e.g. a button's
    /// "Clicked").
    /// </summary>
    public class EventToCommandBehavior : BehaviorBase<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        Delegate eventHandler;
        EventInfo eventInfo;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);

            // EventName is read once, at attach time, so it must be set first; a name the view's
            // type lacks throws ArgumentException.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event '{EventName}' on {bindable.GetType().Name}");

            // OnEvent takes (object, object), so one handler fits any event whose delegate passes
            // reference-type arguments, such as EventHandler or
            // EventHandler<TextChangedEventArgs>.
            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent));
            eventHandler = method.CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, eventHandler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // The null check covers a detach after an attach that threw before eventInfo was set.
            eventInfo?.RemoveEventHandler(bindable, eventHandler);
            eventHandler = null;
            eventInfo = null;

            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// The event's arguments are dropped, so the command always gets a null parameter.
        /// CanExecute is asked again each time the event is raised.
        /// </summary>
        void OnEvent(object sender, object eventArgs)
        {
            if (Command != null && Command.CanExecute(null))
                Command.Execute(null);
        }
    }
}
