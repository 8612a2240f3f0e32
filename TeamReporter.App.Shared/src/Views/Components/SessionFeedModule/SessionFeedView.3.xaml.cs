/*
 * Shows the session feed as a list of cards, where each card is a tree of views built in code by
 * LoadDataTemplate. The constructor loads the XAML and then installs LoadDataTemplate as the
 * list's item template factory, but only if the XAML left the template empty. Each card binds to
 * its row item for the preview image, the loading and processing state, the notes, date, duration,
 * assessment badge and scores. Colors, styles and converters come through GetResource, which looks
 * in this view's resources before the application's. Taps on a card's preview or its details strip
 * run view model commands, with the list view as the parameter.
 */
#nullable enable

using System;
using System.Collections.ObjectModel;

using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Localization.SummaryModule;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;

using Debug = System.Diagnostics.Debug;

namespace TeamReporter.App.Shared.Views.Components.SessionFeedModule;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SessionFeedView : BaseContentView<SessionFeedViewModel>
{
    // ReSharper disable once UnusedMember.Local
    private NoScrollListView NoScrollListView => _noScrollListView;

    public SessionFeedView()
    {
        try
        {
            InitializeComponent(); 

            #pragma warning disable IL2026
            #pragma warning disable IL3050

            // The two trimming and AOT analyzer warnings disabled just above stay off in the text
            // until the restore at the top of LoadDataTemplate. They therefore also cover
            // CreateListDataTemplateIfNeeded, GetResource and the card methods that sit between
            // them.
            CreateListDataTemplateIfNeeded();
            CreateCardViewDataTemplate();
        }
        catch (Exception e)
        {
            // If anything above throws, the message goes only to the debug output and
            // LoadDataTemplate is called directly. The exception is not rethrown, so the view is
            // still constructed.
            Debug.WriteLine(e.Message);
            LoadDataTemplate();
        }
    }

    protected override void OnPropertyChanged(string? propertyName = null)
    {
        switch (propertyName)
        {
            // When the binding context becomes null, the method returns before
            // base.OnPropertyChanged. So no PropertyChanged notification is raised for that
            // change, and OnBindingContextChanged does not run.
            case nameof(BindingContext) when BindingContext == null:
                return;
            case nameof(BindingContext):
                // The local hook runs before the base class raises the notification for the new,
                // non-null context.
                OnBindingContextChanged();
                break;
        }

        base.OnPropertyChanged(propertyName);
    }

    private void OnBindingContextChanged()
    {
        // A null view model or one that is still loading ends the method here.
        if (ViewModel is null || ViewModel.IsLoading)
        {
            return;
        }        
    }

    #region Card Methods
    /*
     * 
     * CardView
     * 
     */

    public void PlayVideon_Tapped(Object sender, System.EventArgs e)
    {
        Debug.WriteLine("Video tapped");
        // The command gets the whole list view as its parameter, not the sender or the tapped
        // card. Anything specific to the item has to be worked out from the list view.
        ViewModel.PlayVideoCommand.Execute(_noScrollListView);
    }

    public void ViewSession_Tapped(Object sender, System.EventArgs e)
    {
        Debug.WriteLine("Session tapped");
        // This works the same as the video tap: the details command also gets the list view rather
        // than the tapped card.
        ViewModel.ViewClickSessionCommand.Execute(_noScrollListView);
    }

    #endregion

    #region Legacy
    /*
     * 
     * ListView
     *
     */
    private void CreateListDataTemplateIfNeeded()
    {
        // A template already set, for example by the XAML, is kept as it is. This method only
        // fills in a missing one, so calling it again changes nothing.
        if(_noScrollListView.ItemTemplate is not null)
        {
            return;
        }
        // The DataTemplate is built from a factory delegate, so the list calls LoadDataTemplate
        // each time it needs a new cell. Every cell gets its own separate view tree and its own
        // tap recognizers.
        DataTemplate dataTemplate = new DataTemplate(LoadDataTemplate);
        _noScrollListView.ItemTemplate = dataTemplate;
    }

    private T GetResource<T>(string key)
    {
        // The view's own dictionary wins. For example, a "ColorWhite" entry defined on this view
        // hides the one with the same key in the application resources.
        if (Resources.TryGetValue(key, out var value))
        {
            return (T)value;
        }

        // If neither dictionary has the key, the application indexer throws. The cast also throws
        // when the stored value is not a T, so a misspelled key or a wrong type stops the card
        // from being built.
        return (T)Application.Current.Resources[key];
    }

    private object LoadDataTemplate()
    {
        #region Copy of XAML
        #pragma warning restore IL3050
        #pragma warning restore IL2026

        // The card is nested from the outside in: a padded white Grid, then a Shadows wrapper,
        // then a clipped Frame with 8-unit corners, then a vertical StackLayout. The stack holds
        // an empty Grid, the video preview, the session info, the scores and the details strip, in
        // that order.
        Grid itemBg = new Grid
        {
            Padding = new Thickness(8, 4, 8, 4),
            BackgroundColor = GetResource<Color>("ColorWhite")
        };

        Sharpnado.Shades.Shadows shadows = new Sharpnado.Shades.Shadows();
        shadows.SetValue(Sharpnado.Shades.Shadows.CornerRadiusProperty, 8);
        Sharpnado.Shades.SingleShadeExtension shade = new Sharpnado.Shades.SingleShadeExtension
        {
            Color = GetResource<Color>("ColorBlack"),
            Offset = new Point(0, 0),
            Opacity = 0.3
        };
        // The shade markup extension is resolved in code to get the same ReadOnlyCollection of
        // shades that XAML would produce. It is called with no service provider, and the
        // null-forgiving operator only silences the nullable warning.
        var shadesArray = ((IMarkupExtension<ReadOnlyCollection<Sharpnado.Shades.Shade>>)shade).ProvideValue(null!);
        shadows.SetValue(Sharpnado.Shades.Shadows.ShadesProperty, shadesArray);

        Frame container = new Frame
        {
            CornerRadius = 8f,
            HasShadow = false,
            IsClippedToBounds = true,
            Padding = new Thickness(0),
            Margin = new Thickness(0)
        };

        StackLayout cardViewTemplate = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Spacing = 0
        };

        cardViewTemplate.Children.Add(new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        });

        // Video preview
        Grid previewContainer = new Grid
        {
            StyleId = "PreviewContainer",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.StartAndExpand,
            HeightRequest = 140,
            RowSpacing = 0,
            ColumnSpacing = 0,
            BackgroundColor = Color.Black,
            Margin = new Thickness(0, 0, 0, 0)
        };
        // The preview is disabled while the item's IsProccessing is true, which the NegateBoolean
        // converter flips. A disabled element does not respond to the tap recognizer added next,
        // so the video cannot be started mid-processing.
        previewContainer.SetBinding(VisualElement.IsEnabledProperty,
            new Binding("IsProccessing", converter: GetResource<IValueConverter>("NegateBoolean")));
        TapGestureRecognizer playTapGesture = new TapGestureRecognizer();
        playTapGesture.Tapped += PlayVideon_Tapped;
        previewContainer.GestureRecognizers.Add(playTapGesture);

        // Grid children with no row or column all share cell 0,0 and are drawn in the order they
        // are added. This white layer sits at the bottom, the image stack goes over it, and the
        // overlay goes on top.
        previewContainer.Children.Add(new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = GetResource<Color>("ColorWhite")
        });

        StackLayout itemImage = new StackLayout
        {
            StyleId = "ImageContainer",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.StartAndExpand,
            Margin = new Thickness(0),
            Padding = new Thickness(0)
        };

        Image itemPreview = new Image { StyleId = "PreviewImage" };
        itemPreview.SetBinding(Image.SourceProperty, new Binding("ImageSource"));
        itemPreview.HorizontalOptions = LayoutOptions.FillAndExpand;
        itemPreview.VerticalOptions = LayoutOptions.FillAndExpand;
        itemPreview.Aspect = Aspect.AspectFill;
        // The image's size requests follow the container's actual Width and Height, so AspectFill
        // crops the picture to cover the whole 140-unit-high area. Before the first layout pass
        // these values are -1, meaning no request.
        itemPreview.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: previewContainer));
        itemPreview.SetBinding(VisualElement.HeightRequestProperty, new Binding("Height", source: previewContainer));
        itemImage.Children.Add(itemPreview);
        previewContainer.Children.Add(itemImage);

        Grid itemOverlay = new Grid
        {
            StyleId = "PreviewOverlay",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand
        };

        StackLayout detailsView = new StackLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(40),
            Spacing = 15
        };
        // The play icon and the spinner are hidden together while the item is processing.
        detailsView.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsProccessing", converter: GetResource<IValueConverter>("NegateBoolean")));

        SvgCachedImage previewPlayImg = new SvgCachedImage();
        // The play icon and the activity indicator bind to IsLoading in opposite ways. Only one of
        // them shows: the icon when IsLoading is false, the spinner when it is true.
        previewPlayImg.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("IsLoading", converter: GetResource<IValueConverter>("NegateBoolean")));
        // The "." path passes the whole item to the SvgImageSource converter, and the converter
        // parameter names the SVG. The time icon and the chevron further down are bound the same
        // way.
        previewPlayImg.SetBinding(CachedImage.SourceProperty,
            new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.session_details_play"));
        previewPlayImg.HorizontalOptions = LayoutOptions.Center;
        previewPlayImg.VerticalOptions = LayoutOptions.Center;
        previewPlayImg.WidthRequest = 53;
        previewPlayImg.HeightRequest = 53;
        detailsView.Children.Add(previewPlayImg);

        ActivityIndicator cachedActivityIndicator = new ActivityIndicator();
        cachedActivityIndicator.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsLoading"));
        cachedActivityIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));
        cachedActivityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoading"));
        cachedActivityIndicator.HorizontalOptions = LayoutOptions.Center;
        cachedActivityIndicator.VerticalOptions = LayoutOptions.Center;
        cachedActivityIndicator.WidthRequest = 50;
        cachedActivityIndicator.HeightRequest = 50;
        cachedActivityIndicator.Color = GetResource<Color>("ColorPrimary");
        detailsView.Children.Add(cachedActivityIndicator);

        itemOverlay.Children.Add(detailsView);
        previewContainer.Children.Add(itemOverlay);
        cardViewTemplate.Children.Add(previewContainer);

        // Session info
        Grid infoGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(4, 0, 4, 0)
        };
        // The Auto column is sized to the assessment badge, and the star column takes whatever
        // width remains. For example, a 360-wide grid with 4 units of padding on each side and a
        // 90-wide badge leaves 262 for the text. With only one star column, the 1.8 weight gives
        // the same result as 1.
        infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1.8, GridUnitType.Star) });
        infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        // This white background has no column set, so it covers only column 0, behind the text
        // stack.
        infoGrid.Children.Add(new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            BackgroundColor = GetResource<Color>("ColorWhite")
        });

        StackLayout infoStack = new StackLayout { Margin = new Thickness(5, 18, 5, 18) };
        Grid.SetColumn(infoStack, 0);

        Label notesLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        notesLabel.SetBinding(Label.TextProperty, new Binding("Notes"));
        notesLabel.Style = GetResource<Style>("BoldFont");
        notesLabel.LineBreakMode = LineBreakMode.TailTruncation;
        infoStack.Children.Add(notesLabel);

        Label dateLabel = new Label { HorizontalOptions = LayoutOptions.Start };
        dateLabel.SetBinding(Label.TextProperty, new Binding("DateString"));
        dateLabel.FontSize = 14;
        dateLabel.TextColor = GetResource<Color>("ColorGrayText");
        infoStack.Children.Add(dateLabel);

        StackLayout durationStack = new StackLayout { Orientation = StackOrientation.Horizontal };

        SvgCachedImage timeIcon = new SvgCachedImage();
        timeIcon.SetBinding(CachedImage.SourceProperty,
            new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.time_icon"));
        timeIcon.WidthRequest = 13;
        timeIcon.HeightRequest = 15;
        durationStack.Children.Add(timeIcon);

        Label durationLabel = new Label();
        // The format string adds the unit to the duration, so a Duration of 12 is shown as "12
        // min".
        durationLabel.SetBinding(Label.TextProperty, new Binding("Duration", stringFormat: "{0} min"));
        durationLabel.FontSize = 14;
        durationLabel.VerticalTextAlignment = TextAlignment.Center;
        durationLabel.TextColor = GetResource<Color>("ColorGrayText");
        durationStack.Children.Add(durationLabel);

        infoStack.Children.Add(durationStack);
        infoGrid.Children.Add(infoStack);

        Frame assessmentFrame = new Frame();
        Grid.SetColumn(assessmentFrame, 1);
        // The badge's visibility comes from EnumToBoolConverter, given the item's SessionType with
        // "HPCPRAssessment" as the parameter. When the badge is hidden, the Auto column takes no
        // width and the text uses the full row.
        assessmentFrame.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("SessionType", converter: GetResource<IValueConverter>("EnumToBoolConverter"), converterParameter: "HPCPRAssessment"));
        assessmentFrame.HorizontalOptions = LayoutOptions.Center;
        assessmentFrame.HasShadow = false;
        assessmentFrame.CornerRadius = 4f;
        assessmentFrame.VerticalOptions = LayoutOptions.Center;
        assessmentFrame.Padding = new Thickness(0);
        assessmentFrame.Margin = new Thickness(0);

        // Two data triggers on IsPassed set the badge color, one for "True" and one for "False".
        // When the bound value matches neither, no setter applies and the frame keeps its default
        // background.
        DataTrigger passedTrigger = new DataTrigger(typeof(Frame))
        {
            Binding = new Binding("IsPassed"),
            Value = "True"
        };
        passedTrigger.Setters.Add(new Setter
        {
            Property = VisualElement.BackgroundColorProperty,
            Value = GetResource<object>("GoodAssessmentColor")
        });
        assessmentFrame.Triggers.Add(passedTrigger);

        DataTrigger failedTrigger = new DataTrigger(typeof(Frame))
        {
            Binding = new Binding("IsPassed"),
            Value = "False"
        };
        failedTrigger.Setters.Add(new Setter
        {
            Property = VisualElement.BackgroundColorProperty,
            Value = GetResource<object>("BadAssessmentColor")
        });
        assessmentFrame.Triggers.Add(failedTrigger);

        Label assessmentLabel = new Label
        {
            Text = SessionFeedResource.AssessmentLabel,
            Padding = new Thickness(0),
            Margin = new Thickness(9, 5, 9, 5),
            FontSize = 13,
            TextColor = GetResource<Color>("ColorWhite"),
            Style = GetResource<Style>("BoldFont")
        };
        assessmentFrame.Content = assessmentLabel;

        infoGrid.Children.Add(assessmentFrame);
        cardViewTemplate.Children.Add(infoGrid);

        // Scores
        Grid scoreGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(15)
        };
        // A single row with three columns places the two scores in equal star-sized halves, with a
        // 1-unit column between them for the separator line.
        scoreGrid.RowDefinitions.Add(new RowDefinition());
        scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
        scoreGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

        StackLayout cprScoreStack = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
        Grid.SetRow(cprScoreStack, 0);
        Grid.SetColumn(cprScoreStack, 0);

        Label cprScoreLabel = new Label();
        cprScoreLabel.SetBinding(Label.TextProperty, new Binding("CprScore"));
        cprScoreLabel.FontSize = 20;
        cprScoreLabel.HorizontalOptions = LayoutOptions.Center;
        cprScoreStack.Children.Add(cprScoreLabel);

        Label cprScoreTitle = new Label
        {
            Text = SummaryResource.CPRScoreLabel,
            TextColor = GetResource<Color>("SessionScoreColor"),
            HorizontalTextAlignment = TextAlignment.Center,
            Style = GetResource<Style>("BoldFont"),
            FontSize = 14,
            HorizontalOptions = LayoutOptions.Center
        };
        cprScoreStack.Children.Add(cprScoreTitle);
        scoreGrid.Children.Add(cprScoreStack);

        BoxView separator = new BoxView { WidthRequest = 1 };
        Grid.SetRow(separator, 0);
        Grid.SetColumn(separator, 1);
        separator.Color = GetResource<Color>("BarBorderColor");
        separator.HorizontalOptions = LayoutOptions.Center;
        separator.VerticalOptions = LayoutOptions.FillAndExpand;
        scoreGrid.Children.Add(separator);

        StackLayout flowFractionStack = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
        Grid.SetRow(flowFractionStack, 0);
        Grid.SetColumn(flowFractionStack, 2);

        StackLayout flowFractionValueStack = new StackLayout
        {
            Orientation = StackOrientation.Horizontal,
            Spacing = 0,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };

        Label flowFractionLabel = new Label();
        flowFractionLabel.SetBinding(Label.TextProperty, new Binding("FlowFraction"));
        flowFractionLabel.FontSize = 20;
        flowFractionLabel.HorizontalOptions = LayoutOptions.Center;
        flowFractionLabel.VerticalOptions = LayoutOptions.End;
        flowFractionValueStack.Children.Add(flowFractionLabel);

        // The percent sign is a separate, smaller label aligned to the bottom. Its 3-unit bottom
        // margin lifts it toward the baseline of the 20-point value, so a FlowFraction of 87 reads
        // as "87" followed by a small "%".
        Label percentLabel = new Label
        {
            Text = "%",
            FontSize = 12,
            VerticalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 0, 0, 3)
        };
        flowFractionValueStack.Children.Add(percentLabel);
        flowFractionStack.Children.Add(flowFractionValueStack);

        Label flowFractionTitle = new Label
        {
            Text = SummaryResource.FlowFractionLabel,
            HorizontalTextAlignment = TextAlignment.Center,
            TextColor = GetResource<Color>("SessionScoreColor"),
            Style = GetResource<Style>("BoldFont"),
            FontSize = 14
        };
        flowFractionStack.Children.Add(flowFractionTitle);
        scoreGrid.Children.Add(flowFractionStack);

        cardViewTemplate.Children.Add(scoreGrid);

        // Details button
        StackLayout detailsViewContainer = new StackLayout
        {
            StyleId = "DetailsButtonContainer",
            HorizontalOptions = LayoutOptions.FillAndExpand,
            HeightRequest = 40,
            Orientation = StackOrientation.Horizontal
        };
        // The recognizer is attached to the full-width, 40-high container rather than to the
        // label. Tapping anywhere in the strip runs ViewSession_Tapped.
        TapGestureRecognizer detailsTapGesture = new TapGestureRecognizer();
        detailsTapGesture.Tapped += ViewSession_Tapped;
        detailsViewContainer.GestureRecognizers.Add(detailsTapGesture);

        StackLayout detailsButton = new StackLayout
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Orientation = StackOrientation.Horizontal
        };

        // Unlike the other titles on the card, "Details" is a literal string and does not come
        // from a localization resource.
        Label detailsLabel = new Label
        {
            Text = "Details",
            TextColor = GetResource<Color>("ColorGrayText"),
            FontSize = 12,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(10)
        };
        detailsButton.Children.Add(detailsLabel);

        SvgCachedImage chevronImage = new SvgCachedImage();
        chevronImage.SetBinding(CachedImage.SourceProperty,
            new Binding(".", converter: GetResource<IValueConverter>("SvgImageSource"), converterParameter: "SessionFeedModule.chevron_right"));
        chevronImage.VerticalOptions = LayoutOptions.Center;
        chevronImage.WidthRequest = 6;
        chevronImage.HeightRequest = 9;
        detailsButton.Children.Add(chevronImage);

        detailsViewContainer.Children.Add(detailsButton);
        cardViewTemplate.Children.Add(detailsViewContainer);

        // The layers are joined from the inside out: the stack goes into the frame, the frame into
        // the shadow, and the shadow into the outer grid.
        container.Content = cardViewTemplate;
        shadows.Content = container;
        itemBg.Children.Add(shadows);
        #endregion


        // The result is returned as object to match the Func<object> signature that DataTemplate
        // expects from its factory.
        return itemBg;
    }

    #endregion

}
