/*
 * Shows the manikin's compression inactivity time as bold white text on a rounded, 60 percent
 * opaque black frame, with every value taken from the session info that ManikinManager.Current
 * exposes.
 */
using TeamReporter.App.Shared.Converters;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.RecordingSessionModule
{
    /// <summary>
    /// How long the compressions have stopped, as the manikin reports it, shown only while they
    /// are stopped.
    /// </summary>
    public class InactivityTimeView : ContentView
    {
        public InactivityTimeView()
        {
            // Binding BindingContext itself replaces the context the view would inherit, so the
            // label and frame bindings below read from the session info instead of the page's view
            // model.
            SetBinding(BindingContextProperty, new Binding(nameof(ManikinManager.SessionInfo), source: ManikinManager.Current));

            var timeLabel = new Label
            {
                TextColor = Color.White,
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            timeLabel.SetBinding(Label.TextProperty, new Binding("CompressionInactivityTime",
                converter: new IncativityTimeConverter()));

            var frame = new Frame
            {
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.6),
                CornerRadius = 8,
                HasShadow = false,
                Padding = new Thickness(12, 4),
                Content = timeLabel
            };
            frame.SetBinding(IsVisibleProperty, "CompressionInactivity");

            Content = frame;
        }
    }
}
