/*
 * Builds a horizontal bar of 100 thin segments that shows progress and reports taps. Setting
 * ProgressValue fills every segment whose index is at or below the value with FillColor and clears
 * the rest. Assigning TapEventHandler strips tap recognizers bound to the previous command and
 * gives each segment a new one carrying its index as the parameter. Changing FillColor alone
 * repaints nothing until ProgressValue changes to a different value.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class TappableSeekBar : StackLayout
    {
        public static readonly BindableProperty FillColorProperty =
            BindableProperty.Create(nameof(FillColor), typeof(Color), typeof(TappableSeekBar), Color.Blue, BindingMode.TwoWay);

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set
            {
                if (FillColor == value)
                    return;

                SetValue(FillColorProperty, value);
                OnPropertyChanged(nameof(FillColor));
            }
        }

        /// <summary>
        /// Recoloring is hooked to propertyChanging, which fires before the new value is stored, so
        /// the handler reads newValue rather than ProgressValue.
        /// </summary>
        public static readonly BindableProperty ProgressValueProperty =
            BindableProperty.Create(nameof(ProgressValue), typeof(int), typeof(TappableSeekBar), 0, BindingMode.TwoWay,
                propertyChanging: ProgressValueChanging);

        public int ProgressValue
        {
            get => (int)GetValue(ProgressValueProperty);
            set
            {
                if (ProgressValue == value)
                    return;

                SetValue(ProgressValueProperty, value);
                OnPropertyChanged(nameof(ProgressValue));
            }
        }

        /// <summary>
        /// Also hooked to propertyChanging, so oldValue is still the command attached to the
        /// segments when AttachCommand removes it.
        /// </summary>
        public static readonly BindableProperty TapEventHandlerProperty =
            BindableProperty.Create(nameof(TapEventHandler), typeof(ICommand), typeof(TappableSeekBar), null, BindingMode.TwoWay,
                propertyChanging: AttachCommand);

        public ICommand TapEventHandler
        {
            get => (ICommand)GetValue(TapEventHandlerProperty);
            set
            {
                if (object.Equals(TapEventHandler, value))
                    return;

                SetValue(TapEventHandlerProperty, value);
                OnPropertyChanged(nameof(TapEventHandler));
            }
        }

        public TappableSeekBar()
        {
            BackgroundColor = Color.Gray;
            HeightRequest = 30;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.End;
            Orientation = StackOrientation.Horizontal;
            Spacing = 0;

            // Segment i sits at index i among Children, the same index that the tap parameter and
            // the progress comparison use.
            for (var i = 0; i < 100; i++)
            {
                var progressLayout = new StackLayout
                {
                    Margin = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.Transparent,
                    WidthRequest = 3
                };

                // Recognizers for a command assigned after construction are added by AttachCommand
                // instead.
                if (TapEventHandler != null)
                    progressLayout.GestureRecognizers.Add(new TapGestureRecognizer
                    {
                        Command = TapEventHandler,
                        CommandParameter = i
                    });

                Children.Add(progressLayout);
            }
        }

        private static void AttachCommand(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (TappableSeekBar)bindable;

            // Recognizers are walked backwards so RemoveAt does not shift indices still to be
            // visited, and only taps bound to the old command are removed, leaving any others on
            // the segment.
            if (oldValue is ICommand oldCommand)
                foreach (var child in layout.Children)
                    for (var g = child.GestureRecognizers.Count - 1; g >= 0; g--)
                        if (child.GestureRecognizers[g] is TapGestureRecognizer oldTap && oldTap.Command == oldCommand)
                            child.GestureRecognizers.RemoveAt(g);

            // A null new value stops here, leaving the segments without a tap command.
            if (!(newValue is ICommand))
                return;

            foreach (var child in layout.Children)
            {
                // IndexOf gives the segment's position, 0 to 99, which the command receives on
                // tap.
                var tapGesture = new TapGestureRecognizer()
                {
                    Command = newValue as ICommand,
                    CommandParameter = layout.Children.IndexOf(child)
                };
                child.GestureRecognizers.Add(tapGesture);
            }
        }

        private static void ProgressValueChanging(BindableObject bindable, object oldValue, object newValue)
        {
            var layout = (TappableSeekBar)bindable;
            var newProgressValue = (int)newValue;

            foreach (var child in layout.Children)
            {
                if (child is StackLayout layoutProgress)
                {
                    // With ProgressValue 0, segment 0 is still filled; 99 fills all 100, and a
                    // negative value fills none.
                    if (layout.Children.IndexOf(child) <= newProgressValue)
                        layoutProgress.BackgroundColor = layout.FillColor;
                    else
                        layoutProgress.BackgroundColor = Color.Transparent;
                }
            }

        }



    }
}
