/*
 * Builds one session card entirely in code: a padded white cell around a rounded, clipped frame
 * that stacks four sections, the preview, the information, the scores and the details strip. Every
 * value is bound by path name to the card's binding context, so the card works with any context
 * that offers those properties. Colours, styles and converters come from the application resources
 * by key. The two tap recognizers only forward to the PlayTapped and DetailsTapped events, leaving
 * any navigation to the subscribers.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Localization.SummaryModule;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule
{
    /// <summary>
    /// One card of the session feed, bound to a LoadedSessionModel: the video preview with a play
    /// button, the notes, date and duration, the assessment badge, the CPR score and flow
    /// fraction, and a details strip. A tap on the preview raises PlayTapped and a tap on the
    /// strip DetailsTapped; the sender is the tapped part, whose BindingContext is the session.
    /// </summary>
    public class SessionFeedItem : ContentView
    {
        /// <summary>
        /// Both events are raised only when a handler is attached; the card itself does nothing
        /// else on a tap.
        /// </summary>
        public event EventHandler PlayTapped;

        public event EventHandler DetailsTapped;

        public SessionFeedItem()
        {
            // The outer grid's padding spaces the cards apart, while the frame inside carries the
            // rounded corners.
            var itemBg = new Grid
            {
                Padding = new Thickness(8, 4, 8, 4),
                BackgroundColor = GetResource<Color>("ColorWhite")
            };

            // IsClippedToBounds makes the frame cut its children to its rounded shape, so the
            // black preview at the top stays inside the 8-unit corners.
            var container = new Frame
            {
                CornerRadius = 8f,
                HasShadow = false,
                IsClippedToBounds = true,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };

            var cardViewTemplate = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            // The order of these calls is the top-to-bottom order on the card; the stack's zero
            // spacing lets the sections meet without gaps.
            cardViewTemplate.Children.Add(CreatePreview());
            cardViewTemplate.Children.Add(CreateInfo());
            cardViewTemplate.Children.Add(CreateScores());
            cardViewTemplate.Children.Add(CreateDetailsButton());

            container.Content = cardViewTemplate;
            itemBg.Children.Add(container);
            Content = itemBg;
        }

        private View CreatePreview()
        {
            var previewContainer = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HeightRequest = 140,
                RowSpacing = 0,
                ColumnSpacing = 0,
                BackgroundColor = Color.Black
            };
            // No playback while the backend still processes the session.
            previewContainer.SetBinding(IsEnabledProperty, new Binding("IsProccessing", converter: GetResource<IValueConverter>("NegateBoolean")));
            // The recognizer sits on the whole preview grid rather than on the play icon, so the
            // image and the overlay share one tap target.
            var playTapGesture = new TapGestureRecognizer();
            playTapGesture.Tapped += (sender, e) => PlayTapped?.Invoke(sender, e);
            previewContainer.GestureRecognizers.Add(playTapGesture);

            // AspectFill fills the fixed 140-unit height and crops the picture rather than leaving
            // bars around it.
            var itemPreview = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.AspectFill
            };
            itemPreview.SetBinding(Image.SourceProperty, new Binding("ImageSource"));
            previewContainer.Children.Add(itemPreview);

            // The overlay shares the grid's single cell with the image, so it is drawn on top of
            // it; it is hidden while IsProccessing is true, leaving only the image.
            var detailsView = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(40),
                Spacing = 15
            };
            detailsView.SetBinding(IsVisibleProperty, new Binding("IsProccessing", converter: GetResource<IValueConverter>("NegateBoolean")));

            var previewPlayImg = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 53,
                HeightRequest = 53
            };
            // The play icon and the spinner below are bound to the same IsLoading flag with
            // opposite senses through the NegateBoolean converter, so one of them shows at a time.
            previewPlayImg.SetBinding(IsVisibleProperty, new Binding("IsLoading", converter: GetResource<IValueConverter>("NegateBoolean")));
            // The path "." passes the whole session to the SvgImageSource converter, and the image
            // to load is named only by the converter parameter; the time icon and the chevron are
            // loaded the same way.
            previewPlayImg.SetBinding(CachedImage.SourceProperty,
                new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.session_details_play"));
            detailsView.Children.Add(previewPlayImg);

            var activityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50,
                Color = GetResource<Color>("ColorPrimary")
            };
            // IsRunning follows the same flag as IsVisible, so the indicator only animates while
            // it is shown.
            activityIndicator.SetBinding(IsVisibleProperty, new Binding("IsLoading"));
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading"));
            detailsView.Children.Add(activityIndicator);

            previewContainer.Children.Add(detailsView);
            return previewContainer;
        }

        private View CreateInfo()
        {
            var infoGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(4, 0, 4, 0),
                BackgroundColor = GetResource<Color>("ColorWhite")
            };
            // The 1.8-star text column takes all the width the auto-sized badge column does not
            // need, so long notes are cut at the end by TailTruncation instead of pushing the
            // badge off the card.
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var infoStack = new StackLayout { Margin = new Thickness(5, 18, 5, 18) };

            var notesLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Style = GetResource<Style>("BoldFont"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            notesLabel.SetBinding(Label.TextProperty, new Binding("Notes"));
            infoStack.Children.Add(notesLabel);

            var dateLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 14,
                TextColor = GetResource<Color>("ColorGrayText")
            };
            dateLabel.SetBinding(Label.TextProperty, new Binding("DateString"));
            infoStack.Children.Add(dateLabel);

            var durationStack = new StackLayout { Orientation = StackOrientation.Horizontal };
            var timeIcon = new SvgCachedImage { WidthRequest = 13, HeightRequest = 15 };
            timeIcon.SetBinding(CachedImage.SourceProperty,
                new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.time_icon"));
            durationStack.Children.Add(timeIcon);

            var durationLabel = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = GetResource<Color>("ColorGrayText")
            };
            // The format appends the unit to whatever Duration holds; a value of 12 shows as "12
            // min".
            durationLabel.SetBinding(Label.TextProperty, new Binding("Duration", stringFormat: "{0} min"));
            durationStack.Children.Add(durationLabel);
            infoStack.Children.Add(durationStack);
            infoGrid.Children.Add(infoStack, 0, 0);

            // The badge shows for assessments only; its colour tells pass from fail.
            var assessmentFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HasShadow = false,
                CornerRadius = 4f,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Content = new Label
                {
                    Text = SessionFeedResource.AssessmentLabel,
                    Margin = new Thickness(9, 5, 9, 5),
                    FontSize = 13,
                    TextColor = GetResource<Color>("ColorWhite"),
                    Style = GetResource<Style>("BoldFont")
                }
            };
            assessmentFrame.SetBinding(IsVisibleProperty,
                new Binding("SessionType", converter: GetResource<IValueConverter>("EnumToBoolConverter"), converterParameter: "HPCPRAssessment"));
            // The two data triggers compare IsPassed with the strings True and False and set the
            // badge colour; a value matching neither leaves the frame's own background.
            assessmentFrame.Triggers.Add(CreateColorTrigger("True", "GoodAssessmentColor"));
            assessmentFrame.Triggers.Add(CreateColorTrigger("False", "BadAssessmentColor"));
            infoGrid.Children.Add(assessmentFrame, 1, 0);

            return infoGrid;
        }

        private View CreateScores()
        {
            var scoreGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15)
            };
            // Two equal star columns around a one-unit column centre the divider and give the CPR
            // score and the flow fraction the same width.
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var cprScoreStack = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var cprScoreLabel = new Label { FontSize = 20, HorizontalOptions = LayoutOptions.Center };
            cprScoreLabel.SetBinding(Label.TextProperty, new Binding("CprScore"));
            cprScoreStack.Children.Add(cprScoreLabel);
            cprScoreStack.Children.Add(CreateScoreTitle(SummaryResource.CPRScoreLabel));
            scoreGrid.Children.Add(cprScoreStack, 0, 0);

            scoreGrid.Children.Add(new BoxView
            {
                WidthRequest = 1,
                Color = GetResource<Color>("BarBorderColor"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            }, 1, 0);

            var flowFractionStack = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var flowFractionValueStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // Both labels in this row are aligned to the end, and the smaller percent sign gets a
            // 3-unit bottom margin that lifts it from the bottom edge to line it up beside the
            // 20-size number.
            var flowFractionLabel = new Label { FontSize = 20, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End };
            flowFractionLabel.SetBinding(Label.TextProperty, new Binding("FlowFraction"));
            flowFractionValueStack.Children.Add(flowFractionLabel);
            flowFractionValueStack.Children.Add(new Label
            {
                Text = "%",
                FontSize = 12,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 3)
            });
            flowFractionStack.Children.Add(flowFractionValueStack);
            flowFractionStack.Children.Add(CreateScoreTitle(SummaryResource.FlowFractionLabel));
            scoreGrid.Children.Add(flowFractionStack, 2, 0);

            return scoreGrid;
        }

        private View CreateDetailsButton()
        {
            // The whole strip opens the session, not just its text.
            var detailsViewContainer = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Orientation = StackOrientation.Horizontal
            };
            // As with the preview, the recognizer only forwards to DetailsTapped, with the strip
            // as the sender.
            var detailsTapGesture = new TapGestureRecognizer();
            detailsTapGesture.Tapped += (sender, e) => DetailsTapped?.Invoke(sender, e);
            detailsViewContainer.GestureRecognizers.Add(detailsTapGesture);

            var detailsButton = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            // This text is fixed, unlike the score captions, which come from SummaryResource.
            detailsButton.Children.Add(new Label
            {
                Text = "Details",
                TextColor = GetResource<Color>("ColorGrayText"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(10)
            });

            var chevronImage = new SvgCachedImage
            {
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 6,
                HeightRequest = 9
            };
            chevronImage.SetBinding(CachedImage.SourceProperty,
                new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.chevron_right"));
            detailsButton.Children.Add(chevronImage);

            detailsViewContainer.Children.Add(detailsButton);
            return detailsViewContainer;
        }

        /// <summary>
        /// Both score captions use this helper, so they share the same colour, bold style and size.
        /// </summary>
        private Label CreateScoreTitle(string text)
        {
            return new Label
            {
                Text = text,
                TextColor = GetResource<Color>("SessionScoreColor"),
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("BoldFont"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center
            };
        }

        private static DataTrigger CreateColorTrigger(string isPassed, string colorKey)
        {
            // The trigger is typed for Frame because the assessment badge is the only element it
            // is added to; its binding names no source and so reads IsPassed from the card's
            // context.
            var trigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsPassed"),
                Value = isPassed
            };
            // The assessment colours are resources of the feed view that holds the cards, so they
            // are looked up once the card sits in it.
            trigger.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource(colorKey) });
            return trigger;
        }

        /// <summary>
        /// The cast is unchecked, so a missing key or a resource of another type throws while the
        /// card is being built. Values are read only once, so later changes to these application
        /// resources do not reach cards already built, unlike the DynamicResource setters.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
