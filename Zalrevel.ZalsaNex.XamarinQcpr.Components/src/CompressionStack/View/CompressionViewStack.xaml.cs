/*
 * Implements a Xamarin.Forms CPR compression gauge whose bindable properties (limits, compression
 * value, inactivity, completion, feedback and a too-deep toggle) forward each change to a
 * CompressionStackController. That controller is built in the constructor and given this view. The
 * public visibility and slider methods form the ICompressionStackView surface the controller is
 * handed, and each of them shows, hides or moves one named XAML element. CompressionValue changes
 * are ignored, apart from an error log, until Limits has been set.
 */
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Abstractions;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Logging;
using Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.CompressionStack.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CompressionViewStack : ICompressionStackView
    {
        /// <summary>
        /// Two-way and null by default. The change callback hands the new ILimits to the
        /// controller, which CompressionValue changes depend on.
        /// </summary>
        public static readonly BindableProperty LimitsProperty = BindableProperty.Create(
            "Limits",
            typeof(ILimits),
            typeof(CompressionViewStack),
            default(ILimits),
            BindingMode.TwoWay,
            null,
            OnLimitsChanged);

        /// <summary>
        /// Handed to BaseGridView.SetComponentRatio in the constructor, so the gauge keeps this
        /// proportion of width to height.
        /// </summary>
        private const double StackWidthHeightRatio = 0.5666666626930237;
        /// <summary>
        /// Read by the controller through StartLimitInPercentage. This and the bottom target below
        /// are percentages, not pixels.
        /// </summary>
        private const double StartPositionInPercentage = 0.0;
        private const double BottomTargetPositionInPercentage = 48.50;

        /// <summary>
        /// Defaults to 0.0. Its change callback moves the slider only once Limits is non-null.
        /// </summary>
        public static readonly BindableProperty CompressionValueProperty = BindableProperty.Create(
            "CompressionValue",
            typeof(double),
            typeof(CompressionViewStack),
            0.0,
            BindingMode.TwoWay,
            null,
            OnCompressionValueChanged);

        /// <summary>
        /// Only a change to true reaches the controller; setting it back to false triggers nothing.
        /// </summary>
        public static readonly BindableProperty InactivityProperty = BindableProperty.Create(
            "Inactivity",
            typeof(bool),
            typeof(CompressionViewStack),
            false,
            BindingMode.TwoWay,
            null,
            OnCompressionInactivityChanged);

        /// <summary>
        /// Unlike Limits and Feedback, its callback has no equality check, so every new value,
        /// including null, is passed to the controller.
        /// </summary>
        public static readonly BindableProperty CompressionCompleteProperty = BindableProperty.Create(
            "CompressionComplete",
            typeof(ICompressionComplete),
            typeof(CompressionViewStack),
            null,
            BindingMode.TwoWay,
            null,
            OnCompressionComplete);

        public static readonly BindableProperty FeedbackProperty = BindableProperty.Create(
            "Feedback",
            typeof(IFeedback),
            typeof(CompressionViewStack),
            default(IFeedback),
            BindingMode.TwoWay,
            null,
            OnFeedbackChanged);

        /// <summary>
        /// Defaults to true. The callback doesn't fire for the default value, so the too-deep
        /// elements start with whatever visibility the XAML gives them.
        /// </summary>
        public static readonly BindableProperty EnableTooDeepProperty = BindableProperty.Create(
            "EnableTooDeep",
            typeof(bool),
            typeof(CompressionViewStack),
            true,
            BindingMode.TwoWay,
            null,
            OnEnableTooDeep);
        
        /// <summary>
        /// Created after InitializeComponent, so the named XAML elements exist before the
        /// controller can call back into this view.
        /// </summary>
        private readonly CompressionStackController _controller;

        public CompressionViewStack()
        {
            InitializeComponent();

            _controller = new CompressionStackController(this);

            // Applied after the controller exists, so it can read ChildHeight from an already
            // proportioned grid.
            BaseGridView.SetComponentRatio(StackWidthHeightRatio);
        }

        private static void OnLimitsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Reference comparison: assigning the same ILimits instance again doesn't reset the
            // controller.
            if (oldValue == newValue)
            {
                return;
            }

            var oldChart = (CompressionViewStack) bindable;
            oldChart._controller.SetLimits((ILimits) newValue);
        }

        public ILimits Limits
        {
            get => (ILimits) GetValue(LimitsProperty);
            set => SetValue(LimitsProperty, value);
        }

        private static void OnCompressionValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CompressionViewStack) bindable;

            // Guard so the controller never converts a value without limits. The new value is
            // dropped rather than stored for later, so it has to be set again once Limits exists.
            if (control.Limits == null)
            {
                Logging.Error(nameof(CompressionViewStack),
                    "Limits can not be null, please create new Limits()",
                    null,
                    nameof(OnCompressionValueChanged));
                
                return;
            }

            // The raw compression value goes to the controller, which works out the slider offset
            // and calls UpdateSliderPosition.
            control._controller.UpdateSliderPositionOnValueChange((double) newValue);
        }

        public double CompressionValue
        {
            get => (double) GetValue(CompressionValueProperty);
            set => SetValue(CompressionValueProperty, value);
        }

        private static void OnCompressionInactivityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var inactivity = (bool) newValue;
            if (inactivity)
            {
                var control = (CompressionViewStack) bindable;
                control._controller.OnInactivityReceived();
            }
        }

        public bool Inactivity
        {
            get => (bool) GetValue(InactivityProperty);
            set => SetValue(InactivityProperty, value);
        }

        private static void OnCompressionComplete(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CompressionViewStack) bindable;
            // Called even for null, so the controller must accept a cleared completion value.
            control._controller.OnCompressionComplete((ICompressionComplete) newValue);
        }

        public ICompressionComplete CompressionComplete
        {
            get => (ICompressionComplete) GetValue(CompressionCompleteProperty);
            set => SetValue(CompressionCompleteProperty, value);
        }

        private static void OnFeedbackChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            var chart = (CompressionViewStack) bindable;
            // Passes each new feedback object, compared by reference, to the controller.
            chart._controller.UpdateOnQcprFeedback((IFeedback) newValue);
        }
        
        private static void OnEnableTooDeep(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
            {
                return;
            }

            var chart = (CompressionViewStack) bindable;
            // Toggles both the too-deep base and the too-deep bar together.
            chart.CompressionTooDeepBaseVisibility((bool) newValue);
        }

        public bool EnableTooDeep
        {
            get => (bool) GetValue(EnableTooDeepProperty);
            set => SetValue(EnableTooDeepProperty, value);
        }
        
        public IFeedback Feedback
        {
            get => (IFeedback) GetValue(FeedbackProperty);
            set => SetValue(FeedbackProperty, value);
        }

        /// <summary>
        /// Height of the base grid. The controller presumably maps percentages to slider offsets
        /// with it.
        /// </summary>
        public double ChildHeight => BaseGridView.GetHeightValue();

        public double StartLimitInPercentage => StartPositionInPercentage;

        /// <summary>
        /// Fixed at 48.50 percent of the stack, for example about 97 units on a 200-unit-high
        /// stack.
        /// </summary>
        public double BottomTargetLimitInPercentage => BottomTargetPositionInPercentage;

        public void ActivateTopTarget(bool isVisible)
        {
            CompressionTopTargetActive.IsVisible = isVisible;
        }

        public void AchievedGoodReleaseTarget(bool isVisible)
        {
            CompressionGoodReleaseActive.IsVisible = isVisible;
        }

        public void AchievedBottomTarget(bool isVisible)
        {
            CompressionBottomTargetAchieved.IsVisible = isVisible;
        }

        public void HistoricGoodReleaseTarget(bool isVisible)
        {
            CompressionHistoricTopTarget.IsVisible = isVisible;
        }

        public void HistoricBottomTarget(bool isVisible)
        {
            CompressionHistoricBottomTarget.IsVisible = isVisible;
        }

        public void TopArrow(bool isVisible)
        {
            CompressionTopArrow.IsVisible = isVisible;
        }

        public void BottomArrow(bool isVisible)
        {
            CompressionBottomArrow.IsVisible = isVisible;
        }

        public void TooDeepArrow(bool isVisible)
        {
            CompressionTooDeepArrow.IsVisible = isVisible;
        }

        public void TooDeepBar(bool isVisible)
        {
            CompressionTooDeepBar.IsVisible = isVisible;
        }

        public void CompressionSliderVisibility(bool isVisible)
        {
            CompressionSlider.IsVisible = isVisible;
        }

        public void CompressionTooDeepBaseVisibility(bool isVisible)
        {
            CompressionTooDeepBase.IsVisible = isVisible;
            // Also sets the bar, so re-enabling shows the bar again even if TooDeepBar(false) had
            // hidden it.
            CompressionTooDeepBar.IsVisible = isVisible;
        }

        public void UpdateSliderPosition(double value)
        {
            // Moves the slider vertically to an absolute TranslationY over 5 ms while keeping X at
            // 0. The returned animation task is discarded.
            CompressionSlider.TranslateTo(0, value, 5);
        }

        /// <summary>
        /// Resets the feedback markers and the slider. The top target and the too-deep base keep
        /// their current visibility.
        /// </summary>
        public void HideAll()
        {
            AchievedGoodReleaseTarget(false);
            AchievedBottomTarget(false);
            HistoricGoodReleaseTarget(false);
            HistoricBottomTarget(false);
            TopArrow(false);
            BottomArrow(false);
            TooDeepArrow(false);
            TooDeepBar(false);
            CompressionSliderVisibility(false);
        }
    }
}
