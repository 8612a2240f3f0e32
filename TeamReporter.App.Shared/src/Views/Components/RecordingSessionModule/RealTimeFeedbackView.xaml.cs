/*
 * A collapsible overlay panel that slides left until only its expand icon shows. Tapping the icon
 * flips IsExpanded, and that property's change callback animates the icon's Y-axis flip together
 * with the horizontal slide. When the view is resized while collapsed, the collapsed offset
 * depends on the new width, so it is reapplied without animation.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using TeamReporter.App.Shared.Localization.RecordingSessionModule;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RealTimeFeedbackView : BaseContentView
    {
	    /// <summary>
	    /// The default is false, so the view starts collapsed.
	    /// </summary>
	    public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(RealTimeFeedbackView), false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsExpandedPropertyChanged);

	    public static readonly BindableProperty StackLayoutWithElementsMarginProperty = BindableProperty.Create(nameof(StackLayoutWithElementsMargin), typeof(Thickness), typeof(RealTimeFeedbackView), new Thickness(0), defaultBindingMode: BindingMode.TwoWay);

	    public bool IsExpanded
        {
	        get => (bool) GetValue(IsExpandedProperty);

		    set
		    {
			    // Equal values return early, so no extra PropertyChanged is raised.
			    if (IsExpanded == value)
			    {
				    return;
			    }

			    SetValue(IsExpandedProperty, value);

			    OnPropertyChanged();
		    }
	    }

		public Thickness StackLayoutWithElementsMargin
		{
			get => (Thickness)GetValue(StackLayoutWithElementsMarginProperty);

			set
			{
				if (StackLayoutWithElementsMargin == value)
				{
					return;
				}

				SetValue(StackLayoutWithElementsMarginProperty, value);

				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Both animations are started without being awaited, so they run together.
		/// </summary>
		static void IsExpandedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
	        var realTimeFeedbackView = (RealTimeFeedbackView)bindable;

	        if (realTimeFeedbackView.IsExpanded)
	        {
		        realTimeFeedbackView.ExpandIcon.RotateYTo(180);

		        realTimeFeedbackView.TranslateTo(0, realTimeFeedbackView.Y);
	        }
	        else
	        {
		        realTimeFeedbackView.ExpandIcon.RotateYTo(0);

		        // The offset keeps the icon and the right margin on screen: Width 300, icon width
		        // 40 and margin 10 give X = -250, leaving 50 units visible.
		        realTimeFeedbackView.TranslateTo(-(realTimeFeedbackView.Width - realTimeFeedbackView.ExpandIcon.Width - realTimeFeedbackView.StackLayoutWithElements.Margin.Right), realTimeFeedbackView.Y);
	        }
        }

        public RealTimeFeedbackView()
        {
            InitializeComponent();

            // Black at 60% opacity.
            Container.BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);
            
            SizeChanged += OnRealTimeFeedbackViewSizeChanged;
        }

	    private void ExpandIconTapped(object sender, EventArgs e)
	    {
			IsExpanded = !IsExpanded;
	    }

	    /// <summary>
	    /// An expanded panel is left as it is; a collapsed one snaps to the offset for its new
	    /// width.
	    /// </summary>
	    private void OnRealTimeFeedbackViewSizeChanged(object sender, EventArgs e)
	    {
		    if (!IsExpanded)
		    {
			    ExpandIcon.RotateYTo(0);

				TranslationX = -(Width - ExpandIcon.Width - StackLayoutWithElements.Margin.Right);

				TranslationY = Y;
		    }
	    }
    }
}
