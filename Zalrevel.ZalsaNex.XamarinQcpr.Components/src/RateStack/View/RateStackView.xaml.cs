/*
 * Hosts a rate gauge in Xamarin.Forms and passes its bindable inputs to a RateStackController
 * created in the constructor. Changes to RateValue, RateLimits and Inactivity go to the
 * controller, which calls back into the view to rotate the needle and show or hide the targets.
 * When each needle animation finishes, the view reports the resulting rotation back to the
 * controller, so the two objects drive each other through commands and feedback.
 */
using System;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.RateStack.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RateStackView : ContentView, IRateStackView
    {
        #region Private properties

        /// <summary>
        /// Width-to-height ratio handed to BaseGridView in the constructor.
        /// </summary>
        private const float StackWidthHeightRatio = 1.0852714f;
        private readonly IRateStackController _controller;

        #endregion
        
        public static readonly BindableProperty RateValueProperty = BindableProperty.Create(
            nameof(RateValue),
            typeof(double),
            typeof(RateStackView),
            0.0,
            BindingMode.TwoWay,
            propertyChanged: OnRateChanged
        );

        /// <summary>
        /// A value that arrives while RateLimits is null is logged and dropped. OnLimitsChanged
        /// does not replay it, so limits must be set before the first rate value.
        /// </summary>
        private static void OnRateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (RateStackView)bindable;
            if (view.RateLimits == null) {
                Common.Logging.Logging.Error(nameof(RateStackView), "Limits can not be null, please create new Limits()");
                return;
            }

            view._controller.UpdateNeedlePositionOnValueChange((double) newValue);
        }

        public double RateValue
        {
            get => (double)GetValue(RateValueProperty);
            set => SetValue(RateValueProperty, value);
        }

        public static readonly BindableProperty RateLimitsProperty = BindableProperty.Create(
            nameof(RateLimits),
            typeof(ILimits),
            typeof(RateStackView),
            null,
            BindingMode.TwoWay,
            propertyChanged: OnLimitsChanged);

        private static void OnLimitsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (RateStackView)bindable;
            // Compares references, so assigning the same ILimits instance again never reaches the
            // controller, while a new instance with equal content does.
            if (oldValue == newValue)
                return;

            view._controller.SetLimits((ILimits)newValue);
        }

        public ILimits RateLimits
        {
            get => (ILimits)GetValue(RateLimitsProperty);
            set => SetValue(RateLimitsProperty, value);
        }
        
        /// <summary>
        /// Passed to RotateTo as the animation length, in milliseconds, for every needle move; the
        /// default is 250.
        /// </summary>
        public static readonly BindableProperty AnimationTimeProperty = BindableProperty.Create(
            nameof(AnimationTime),
            typeof(uint),
            typeof(RateStackView),
            250u,
            BindingMode.TwoWay);

        public uint AnimationTime
        {
            get => (uint)GetValue(AnimationTimeProperty);
            set => SetValue(AnimationTimeProperty, value);
        }

        public static readonly BindableProperty InactivityProperty = BindableProperty.Create(
            nameof(Inactivity),
            typeof(bool),
            typeof(RateStackView),
            false,
            BindingMode.TwoWay,
            propertyChanged: OnInactivityChanged);

        public RateStackView()
        {
            InitializeComponent();

            _controller = new RateStackController(this);

            this.SizeChanged += OnSizeChanged;

            BaseGridView.SetComponentRatio(StackWidthHeightRatio);
        }

        /// <summary>
        /// Only a change to true is forwarded; setting Inactivity back to false does nothing here.
        /// </summary>
        private static void OnInactivityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (RateStackView)bindable;
            if ((bool)newValue)
                view._controller.OnInactivityReceived();
        }

        public bool Inactivity
        {
            get => (bool) GetValue(InactivityProperty);
            set => SetValue(InactivityProperty, value);
        }

        private void OnSizeChanged(object sender, EventArgs e) {
            // AnchorY is a fraction of the needle's height, so this sets the pivot the needle
            // rotates about; it is reapplied on every size change.
            RateNeedle.AnchorY = 0.6433333366254503f;
        }
        
        /// <summary>
        /// Awaits the rotation over AnimationTime and then reports RateNeedle.Rotation as read at
        /// that moment, so the controller receives the actual rotation rather than the requested
        /// angle.
        /// </summary>
        public async void RotateNeedleTo(double angle)
        {
            await RateNeedle.RotateTo(angle, AnimationTime);
            _controller.OnNeedleRotation(RateNeedle.Rotation);
        }

        public void ActivateTopTarget(bool isVisible) {
            RateTopTarget.IsVisible = isVisible;
        }

        public void ActivateBottomTarget(bool isVisible) {
            RateBottomTarget.IsVisible = isVisible;
        }

        public void ActivateNeedle(bool isVisible) {
            RateNeedle.IsVisible = isVisible;
        }

        /// <summary>
        /// Toggles GoodRateBase only; HighlightGoodTarget toggles the separate GoodRate element, so
        /// the two can be shown independently.
        /// </summary>
        public void ActivateGoodTarget(bool isVisible) {
            GoodRateBase.IsVisible = isVisible;
        }

        public void HighlightGoodTarget(bool isVisible) {
            GoodRate.IsVisible = isVisible;
        }
    }
}
