/*
 * Slider that replaces its thumb with an embedded image each time it is given a size. It also
 * stores two EventHandler values that raise change notification when replaced.
 */
using System;
using TeamReporter.App.Shared.Helpers;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Controls
{
    public class SeekBarSlider : Slider
    {
        private EventHandler _onValueChangingEventHandler;
        private EventHandler _onValueChangedEventHandler;

        public EventHandler OnValueChangingEventHandler
        {
            get => _onValueChangingEventHandler;
            set
            {
                if (Equals(_onValueChangingEventHandler, value)) return;
                _onValueChangingEventHandler = value;
                OnPropertyChanged(nameof(OnValueChangingEventHandler));
            }
        }

        public EventHandler OnValueChangedEventHandler
        {
            get => _onValueChangedEventHandler;
            set
            {
                if (Equals(_onValueChangedEventHandler, value)) return;
                _onValueChangedEventHandler = value;
                OnPropertyChanged(nameof(OnValueChangedEventHandler));
            }
        }

        /// <summary>
        /// The thumb settings are reapplied after every size allocation, so each layout pass builds
        /// a new ImageSource. The stream factory runs only when the image is loaded, not here.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            var player_indicator_image = ImageSource.FromStream(
                () => EmbeddedResourceHelper.GetEmbeddedResourceAsStream("SummaryModule.player_indicator_thin.png"));

            ThumbColor = Color.Blue;
            ThumbImageSource = player_indicator_image;
        }
    }
}
