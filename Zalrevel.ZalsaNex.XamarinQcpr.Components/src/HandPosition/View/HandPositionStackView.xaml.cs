/*
 * Shows hand-position feedback through bindable properties that forward changes to a
 * HandPositionStackController, which the constructor creates with this view. A change to
 * IsGoodHandPosition passes the new boolean to the controller, and Inactivity turning true
 * notifies it. The public Show methods toggle the good and bad indicators, and the good one fades
 * out over AnimationTime.
 */
using System;
using System.CodeDom.Compiler;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.HandPosition.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HandPositionStackView : IHandPositionStackView
    {
        #region Size Constants
        private const float StackWidthHeightRatio = 1f;
        #endregion

        #region Member
        private readonly HandPositionStackController _controller;
        #endregion

        #region Constructor
        public HandPositionStackView()
        {
            InitializeComponent();
            BaseGridView.SetComponentRatio(StackWidthHeightRatio);

            // The static property-changed callbacks below reach the controller through this field.
            _controller = new HandPositionStackController(this);
        }
        #endregion

        #region Bindable Properties
        #region IsGoodHandPosition Bindable property
        /// <summary>
        /// Defaults to true, so the good state holds until a binding supplies a value.
        /// </summary>
        public static readonly BindableProperty IsGoodHandPositionProperty = BindableProperty.Create(
            nameof(IsGoodHandPosition),
            typeof(bool),
            typeof(HandPositionStackView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnVentilationValueChanged);

        private static void OnVentilationValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            // The callback is static, so the bindable is cast back to this view to reach its
            // controller.
            var view = (HandPositionStackView)bindable;
            view._controller.OnHandPositionReceived((bool) newValue);
        }

        public bool IsGoodHandPosition
        {
            get => (bool)GetValue(IsGoodHandPositionProperty);
            set => SetValue(IsGoodHandPositionProperty, value);
        }
        #endregion

        #region Animation Time Bindable property

        /// <summary>
        /// Fade length in milliseconds for ShowGoodHandPosition; the default of 3000 gives a
        /// three-second fade.
        /// </summary>
        public static readonly BindableProperty AnimationTimeProperty = BindableProperty.Create(
                nameof(AnimationTime),
                typeof(uint),
                typeof(HandPositionStackView),
                defaultValue: 3000u,
                defaultBindingMode: BindingMode.TwoWay);

        public uint AnimationTime
        {
            get => (uint)GetValue(AnimationTimeProperty);
            set => SetValue(AnimationTimeProperty, value);
        }
        #endregion

        #region Has Inactivity
        public static readonly BindableProperty InactivityProperty = BindableProperty.Create(
            nameof(Inactivity),
            typeof(bool),
            typeof(HandPositionStackView),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnCompressionInactivityChanged);

        private static void OnCompressionInactivityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only a change to true is forwarded, so setting Inactivity back to false never
            // notifies the controller.
            if ((bool)newValue)
            {
                var view = (HandPositionStackView)bindable;
                view._controller.OnInactivityReceived();
            }
        }

        public bool Inactivity
        {
            get => (bool)GetValue(InactivityProperty);
            set => SetValue(InactivityProperty, value);
        }
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Being async void, callers cannot await the fade, and a later call can start while an
        /// earlier fade runs.
        /// </summary>
        public async void ShowGoodHandPosition(bool isVisible)
        {
            GoodHandPosition.IsVisible = isVisible;

            if (!isVisible)
            {
                return;
            }

            // FadeTo yields true when the animation was cancelled, leaving the indicator visible
            // at partial opacity.
            if (await GoodHandPosition.FadeTo(0, AnimationTime))
            {
                return;
            }
            // After a finished fade the indicator is hidden and opacity reset to 1, so the next
            // show starts fully opaque.
            GoodHandPosition.IsVisible = false;
            GoodHandPosition.Opacity = 1;
        }

        /// <summary>
        /// Unlike the good indicator, this one switches at once with no animation.
        /// </summary>
        public void ShowBadHandPosition(bool isVisible)
        {
            BadHandPosition.IsVisible = isVisible;
        }
        #endregion
    }
}
