/*
 * Lets a view request a popup menu by attaching a routing effect that holds a reference back to
 * this menu. ShowPopup strips earlier popup effects from the view, moves this menu's single effect
 * instance onto it, then calls OnPopupRequest with that view. Item choices come back through
 * InvokeItemSelected, which passes the text and index to OnItemSelected. ItemsSource holds the
 * entries and binds two-way by default.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class PopupMenu : BindableObject
    {
        /// <summary>
        /// Parent lets code that handles the effect reach the menu's ItemsSource and
        /// InvokeItemSelected.
        /// </summary>
        public class InternalPopupEffect : RoutingEffect
        {
            public PopupMenu Parent { get; }

            public InternalPopupEffect(PopupMenu menu) : base("TeamReporter.MenuEffect")
            {
                Parent = menu;
            }
        }

        private Action<View> _onPopupRequest;
        private Action<string, int> _onItemSelected;
        private InternalPopupEffect _internalEffect;

        public Action<View> OnPopupRequest
        {
            get => _onPopupRequest;
            set
            {
                // Delegate equality compares target and method, so assigning an equivalent
                // delegate raises no change notification.
                if (Equals(_onPopupRequest, value)) return;
                _onPopupRequest = value;
                OnPropertyChanged(nameof(OnPopupRequest));
            }
        }

        public Action<string, int> OnItemSelected
        {
            get => _onItemSelected;
            set
            {
                if (Equals(_onItemSelected, value)) return;
                _onItemSelected = value;
                OnPropertyChanged(nameof(OnItemSelected));
            }
        }

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set
            {
                if (Equals(ItemsSource, value)) return;
                SetValue(ItemsSourceProperty, value);
                OnPropertyChanged(nameof(ItemsSource));
            }
        }

        public InternalPopupEffect InternalEffect
        {
            get => _internalEffect;
            private set
            {
                if (Equals(_internalEffect, value)) return;
                _internalEffect = value;
                OnPropertyChanged(nameof(InternalEffect));
            }
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(PopupMenu), null, BindingMode.TwoWay);

        /// <summary>
        /// One effect instance is created for each menu and reused by every ShowPopup call.
        /// </summary>
        public PopupMenu() => InternalEffect = new InternalPopupEffect(this);

        public void ShowPopup(View sender)
        {
            // A null sender does nothing, and OnPopupRequest is not called.
            if (sender == null) return;
            // Every effect of this type is removed, and this menu's effect is taken off any view it
            // is still attached to, so the view carries this menu's effect alone.
            var called = sender.Effects.OfType<InternalPopupEffect>().ToList();
            if (called.Count > 0)
            {
                foreach (var c in called)
                    sender.Effects.Remove(c);
            }
            // Element is the view the effect is currently attached to, or null. Detaching it first
            // lets the same instance be added to sender.
            InternalEffect.Element?.Effects.Remove(InternalEffect);

            sender.Effects.Add(InternalEffect);

            OnPopupRequest?.Invoke(sender);
        }

        public void InvokeItemSelected(string item, int index)
        {
            OnItemSelected?.Invoke(item, index);
        }
    }
}
