/*
 * A panel that slides vertically to show or hide its content, leaving only the expand button's
 * strip visible when collapsed. Setting IsExpanded, whether from a binding or from OnChangeExpand,
 * runs IsExpandedPropertyChanged, which animates TranslationY. OnSizeChanged reapplies the
 * collapsed offset without animation whenever the view's size changes. Each toggle through
 * OnChangeExpand is also reported to the analytics provider.
 */
#nullable disable

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms.PancakeView;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpandableView : BaseContentView
    {
        /// <summary>
        /// The default of false means the view starts collapsed. A change runs
        /// IsExpandedPropertyChanged, which starts the slide animation.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
            propertyName:nameof(IsExpanded),
            returnType:typeof(bool),
            declaringType: typeof(ExpandableView),
            defaultValue: false,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: IsExpandedPropertyChanged);

        public static readonly BindableProperty ViewLabelTextProperty = BindableProperty.Create(
            propertyName: nameof(ViewLabelText),
            returnType: typeof(string),
            declaringType: typeof(ExpandableView),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ViewContentProperty = BindableProperty.Create(
            propertyName: nameof(ViewContent),
            returnType: typeof(ContentView),
            declaringType: typeof(ExpandableView),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public ExpandableView()
        {
            InitializeComponent();

            // Both backgrounds use black at 0.6 alpha, so whatever lies behind them shows through.
            Container.BackgroundColor = Color.FromRgba(0, 0, 0, .6);
            expandButton.BackgroundColor = Color.FromRgba(0, 0, 0, .6);

            // The collapsed offset depends on Height, so it has to be recomputed after layout or a
            // resize.
            SizeChanged += OnSizeChanged;
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set
            {
                if (IsExpanded == value)
                {
                    return;
                }

                SetValue(IsExpandedProperty, value);
                OnPropertyChanged(nameof(IsExpanded));
            }
        }

        public string ViewLabelText
        {
            get => (string)GetValue(ViewLabelTextProperty);
            set
            {
                if (string.Equals(ViewLabelText, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(ViewLabelTextProperty, value);
                OnPropertyChanged(nameof(ViewLabelText));
            }
        }

        public ContentView ViewContent
        {
            get => (ContentView)GetValue(ViewContentProperty);
            set
            {
                if (Equals(ViewContent, value))
                {
                    return;
                }

                SetValue(ViewContentProperty, value);
                OnPropertyChanged(nameof(ViewContent));
            }
        }

        private static void IsExpandedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ExpandableView)bindable;
            if (view.IsExpanded)
            {
                // Slides over 250 ms to 5 units below the view's layout position.
                view.TranslateTo(0, 5, 250);
            }
            else
            {
                // Shifts the view down by its height minus the button's height, so only the button
                // stays on screen. For example, Height 300 and a button height of 40 give an
                // offset of 260.
                view.TranslateTo(0, view.Height - view.expandButton.Height, 250);
            }
        }
        private void OnChangeExpand(object sender, EventArgs e)
        {
            // Flipping through the property runs the animation callback before tracking.
            // ViewContent must be set, because GetType on null throws.
            IsExpanded = !IsExpanded;
            AnalyticProvider.TrackEvent("ExpandableView", Zalrevel.Events.Models.Enums.InteractionType.Press, ViewContent.GetType().Name, Zalrevel.Events.Models.Enums.EventType.UserInteraction, IsExpanded ? "VISIBLE" : "INVISIBLE");
        }
        private void OnSizeChanged(object sender, EventArgs e)
        {
            if (!IsExpanded)
            {
                // Applied immediately, not animated, so a resize while collapsed leaves no stale
                // offset. An expanded view keeps its current offset.
                TranslationY = Height - expandButton.Height;
            }
        }
    }
}
