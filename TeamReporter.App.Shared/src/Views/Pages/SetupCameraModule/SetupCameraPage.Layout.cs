/*
 * Builds the camera recording page in code: styles go into the page's resources, then every view
 * is added to one grid, mostly bound by name to the view model. FindResource checks the page's
 * resources before the application's.
 */
using FFImageLoading.Svg.Forms;
using TeamReporter.App.Shared.Localization.RecordingSessionModule;
using TeamReporter.App.Shared.Localization.SetupCameraModule;
using TeamReporter.App.Shared.MarkupExtensions;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Triggers;
using TeamReporter.App.Shared.ViewModels.RecordingSessionModule;
using TeamReporter.App.Shared.ViewModels.SetupCameraModule;
using TeamReporter.App.Shared.Views.Components.RecordingSessionModule;
using TeamReporter.App.Shared.Views.Components.SetupCameraModule;
using TeamReporter.App.Shared.Views.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeamReporter.App.Shared.Views.Pages.SetupCameraModule
{
    public partial class SetupCameraPage : BaseContentPage<SetupCameraViewModel>
    {
        /// <summary>
        /// All children share the grid's single cell, so add order is draw order: later views, such
        /// as FeedbackOverlay, cover earlier ones like the camera.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            var timeLabelStyle = new Style(typeof(Label));
            timeLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("ColorWhite") });
            timeLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            timeLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            timeLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 28d });
            timeLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            timeLabelStyle.Setters.Add(new Setter
            {
                Property = Label.FontFamilyProperty,
                Value = new OnPlatform<string> { iOS = "Lato-Regular", Android = "Lato-Regular.ttf#Lato-Regular" }
            });
            resources.Add("TimeLabel", timeLabelStyle);

            var adviceLabelStyle = new Style(typeof(Label));
            adviceLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("ColorBlack") });
            adviceLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            adviceLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            adviceLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20d });
            adviceLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            adviceLabelStyle.Setters.Add(new Setter
            {
                Property = Label.FontFamilyProperty,
                Value = new OnPlatform<string> { iOS = "Lato-Bold", Android = "Lato-Bold.ttf#Lato-Bold" }
            });
            resources.Add("AdviceLabel", adviceLabelStyle);

            var changeDirectionLabelStyle = new Style(typeof(Label));
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource("ColorWhite") });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = Label.VerticalTextAlignmentProperty, Value = TextAlignment.Center });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            changeDirectionLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 18d });
            changeDirectionLabelStyle.Setters.Add(new Setter
            {
                Property = Label.FontFamilyProperty,
                Value = new OnPlatform<string> { iOS = "Lato-Regular", Android = "Lato-Regular.ttf#Lato-Regular" }
            });
            resources.Add("ChangeDirectionLabel", changeDirectionLabelStyle);

            var expandableViewStyle = new Style(typeof(ExpandableView));
            expandableViewStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 125d });
            expandableViewStyle.Setters.Add(new Setter { Property = ExpandableView.IsExpandedProperty, Value = false });
            expandableViewStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            resources.Add(expandableViewStyle);

            var rootGrid = new Grid();

            camera = new CameraView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(camera, 0);
            rootGrid.Children.Add(camera);

            redDotWithTime = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(16)
            };
            recordIndicatorDot = new SvgCachedImage
            {
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://TeamReporter.App.Shared.Resources.SetupCameraModule.red_dot.svg"),
                WidthRequest = 15,
                HeightRequest = 15
            };
            redDotWithTime.Children.Add(new ContentView
            {
                HeightRequest = 15,
                WidthRequest = 15,
                Content = recordIndicatorDot
            });
            timeLabel = new Label();
            timeLabel.SetBinding(Label.TextProperty, "SessionTimerText");
            timeLabel.Style = timeLabelStyle;
            redDotWithTime.Children.Add(timeLabel);
            rootGrid.Children.Add(redDotWithTime);

            adviceFrame = new Frame
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 400,
                MinimumHeightRequest = 40,
                Margin = new Thickness(0, 16, 0, 0),
                CornerRadius = 8,
                HasShadow = false,
                BackgroundColor = (Color)FindResource("ColorWhite"),
                Padding = new Thickness(13, 5, 13, 5),
                Content = new Label
                {
                    Text = SetupCameraResource.AdviceLabel,
                    Style = adviceLabelStyle
                }
            };
            rootGrid.Children.Add(adviceFrame);

            switchCameraImage = new ImageButton
            {
                Source = LoadImageResource("TeamReporter.App.Shared.Resources.SetupCameraModule.switch_camera.png"),
                BackgroundColor = Color.Transparent,
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(25)
            };
            rootGrid.Children.Add(switchCameraImage);

            var feedbackViews = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Start,
                Spacing = 10,
                Padding = new Thickness(15, 5, 0, 0)
            };

            compressionsView = new ExpandableView
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            compressionsView.SetValue(ExpandableView.ViewLabelTextProperty, RecordingSessionResource.CompressionsLabel);
            compressionsView.SetValue(ExpandableView.ViewContentProperty, new CompressionsView());
            feedbackViews.Children.Add(compressionsView);

            ventilationView = new ExpandableView
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ventilationView.SetValue(ExpandableView.ViewLabelTextProperty, RecordingSessionResource.VentilationsLabel);
            ventilationView.SetValue(ExpandableView.ViewContentProperty, new VentilationView());
            feedbackViews.Children.Add(ventilationView);

            shocklinkView = new ExpandableView
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            shocklinkView.SetValue(ExpandableView.ViewLabelTextProperty, RecordingSessionResource.ShockLinkLabel);
            shocklinkView.BindingContext = new AEDLinkViewModel();
            shocklinkView.SetValue(ExpandableView.ViewContentProperty, new ShockLinksView { Margin = new Thickness(25, 0, 25, 0) });
            feedbackViews.Children.Add(shocklinkView);

            AEDDebugInfo = new StackLayout
            {
                IsVisible = false
            };
            AEDDebugInfo.SetBinding(BindableObject.BindingContextProperty, new Binding("SessionInfo", source: ManikinManager.Current));
            var shockDeliveredLabel = new Label { TextColor = Color.White };
            shockDeliveredLabel.SetBinding(Label.TextProperty, "ShockDelivered");
            AEDDebugInfo.Children.Add(shockDeliveredLabel);
            var runningEcgLabel = new Label { TextColor = Color.White };
            runningEcgLabel.SetBinding(Label.TextProperty, new Binding("EcgRhythm.RunningEcg") { FallbackValue = "-" });
            AEDDebugInfo.Children.Add(runningEcgLabel);
            var waitingEcgLabel = new Label { TextColor = Color.White };
            waitingEcgLabel.SetBinding(Label.TextProperty, new Binding("EcgRhythm.WaitingEcg") { FallbackValue = "-" });
            AEDDebugInfo.Children.Add(waitingEcgLabel);
            feedbackViews.Children.Add(AEDDebugInfo);

            rootGrid.Children.Add(feedbackViews);

            FeedbackControls = new StackLayout
            {
                Spacing = 10,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(20, 20, 20, 22),
                HeightRequest = 120,
                WidthRequest = 50
            };

            var thumbUpImage = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            thumbUpImage.SetBinding(SvgCachedImage.SourceProperty, new Binding(".", converter: (IValueConverter)FindResource("SvgImageSource"), converterParameter: "SessionFeedModule.thumb_up"));
            var likeTap = new TapGestureRecognizer();
            likeTap.SetBinding(TapGestureRecognizer.CommandProperty, "LikeEventCommand");
            thumbUpImage.GestureRecognizers.Add(likeTap);
            FeedbackControls.Children.Add(thumbUpImage);

            var thumbDownImage = new SvgCachedImage
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            thumbDownImage.SetBinding(SvgCachedImage.SourceProperty, new Binding(".", converter: (IValueConverter)FindResource("SvgImageSource"), converterParameter: "SessionFeedModule.thumb_down"));
            var dislikeTap = new TapGestureRecognizer();
            dislikeTap.SetBinding(TapGestureRecognizer.CommandProperty, "DislikeEventCommand");
            thumbDownImage.GestureRecognizers.Add(dislikeTap);
            FeedbackControls.Children.Add(thumbDownImage);

            rootGrid.Children.Add(FeedbackControls);

            backButton = new ContentView
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 50,
                HeightRequest = 50,
                Margin = new Thickness(20),
                Padding = new Thickness(0)
            };
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoBackCommand");
            backButton.GestureRecognizers.Add(backTap);
            backButton.Content = new SvgCachedImage
            {
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://TeamReporter.App.Shared.Resources.SetupCameraModule.back_arrow.svg"),
                WidthRequest = 8,
                HeightRequest = 16,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                InputTransparent = true
            };
            rootGrid.Children.Add(backButton);

            toggleButton = new ToggleButton
            {
                WidthRequest = 50,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20)
            };
            toggleButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsBusy", converter: (IValueConverter)FindResource("NegateBoolean")));
            toggleButton.SetBinding(ToggleButton.CommandProperty, "StartStopRecordingCommand");
            toggleButton.SetBinding(ToggleButton.CheckedProperty, new Binding("IsRecordButtonChecked", BindingMode.TwoWay));
            toggleButton.CheckedImage = LoadImageResource("TeamReporter.App.Shared.Resources.SetupCameraModule.stop_record.png");
            toggleButton.UnCheckedImage = LoadImageResource("TeamReporter.App.Shared.Resources.SetupCameraModule.start_record.png");
            rootGrid.Children.Add(toggleButton);

            finishSessionView = new FinishSessionView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            rootGrid.Children.Add(finishSessionView);

            countdownTimerView = new CountdownTimerView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            countdownTimerView.SetBinding(CountdownTimerView.CountdownTimerTextProperty, "CountdownTimerText");
            countdownTimerView.SetBinding(CountdownTimerView.SkipTimerCommandProperty, "SkipTimerCommand");
            countdownTimerView.SetBinding(CountdownTimerView.CloseTimerCommandProperty, "CloseTimerCommand");
            rootGrid.Children.Add(countdownTimerView);

            preparingSummaryView = new PreparingSummaryView
            {
                IsVisible = false
            };
            rootGrid.Children.Add(preparingSummaryView);

            lostConnectionView = new LostConnectionView
            {
                IsVisible = false
            };
            lostConnectionView.SetBinding(LostConnectionView.EndSessionCommandProperty, "EndSessionCommand");
            lostConnectionView.HorizontalOptions = LayoutOptions.FillAndExpand;
            lostConnectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            rootGrid.Children.Add(lostConnectionView);

            var statusIndicators = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(16),
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            inactivityTimer = new InactivityTimeView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center
            };
            statusIndicators.Children.Add(inactivityTimer);
            batteryLevel = new BatteryLevel
            {
                WidthRequest = 30,
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            batteryLevel.SetValue(BatteryLevel.IsWhiteColoredProperty, true);
            statusIndicators.Children.Add(batteryLevel);
            rootGrid.Children.Add(statusIndicators);

            FeedbackOverlay = new Grid
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#6037A851"),
                InputTransparent = true
            };

            var badFeedbackTrigger = new DataTrigger(typeof(Grid))
            {
                Binding = new Binding("IsBadFeedback"),
                Value = "True"
            };
            badFeedbackTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#60FC5A6F") });
            FeedbackOverlay.Triggers.Add(badFeedbackTrigger);

            var feedbackDisplayTrigger = new DataTrigger(typeof(Grid))
            {
                Binding = new Binding("IsFeedbackDisplay"),
                Value = "True"
            };
            feedbackDisplayTrigger.EnterActions.Add(new FadeTriggerAction { StartsFrom = 1 });
            feedbackDisplayTrigger.ExitActions.Add(new FadeTriggerAction { StartsFrom = 0, AnimationDuration = 100, IsFadingIn = true });
            feedbackDisplayTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
            FeedbackOverlay.Triggers.Add(feedbackDisplayTrigger);

            rootGrid.Children.Add(FeedbackOverlay);

            Content = rootGrid;
        }

        private object FindResource(string key)
        {
            // Page resources hold only the styles added here, so color keys fall through to
            // application resources.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }

        private static ImageSource LoadImageResource(string source)
        {
            // Uses the image markup extension outside XAML to turn an embedded resource name into
            // an ImageSource.
            return (ImageSource)new ImageResourceExtension { Source = source }.ProvideValue(null);
        }
    }
}
