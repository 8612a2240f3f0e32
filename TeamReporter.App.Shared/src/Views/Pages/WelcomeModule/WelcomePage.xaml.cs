/*
 * Runs the welcome screen: it fills a carousel with nine slides, each a localized title and
 * subtitle paired with a view built in code, and sends an analytics event for every swipe and link
 * tap. Carousel content stays hidden until three seconds after the page appears, and the hardware
 * back button is ignored. The continue handler clears the first-launch preference and then picks
 * the next page. An authenticated user, or one flagged for relogin, goes to the debrief page when
 * a pending session can be restored and to the session landing page otherwise. Everyone else goes
 * to the login page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PanCardView;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.WelcomeModule;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Pages.LoginModule;
using TeamReporter.App.Shared.Views.Pages.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;

namespace TeamReporter.App.Shared.Views.Pages.WelcomeModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : BaseContentPage
    {
        /// <summary>
        /// Backing field for ShowCarouselContent; it starts false and is only ever set to true, by
        /// the timer in OnAppearing.
        /// </summary>
        private bool showCarouselContent;
        /// <summary>
        /// Raises a change notification so that anything bound to this property sees the switch
        /// from intro to carousel.
        /// </summary>
        public bool ShowCarouselContent
        {
            get => showCarouselContent;
            set
            {
                // Returns early on an unchanged value, so later appearances, which set true again,
                // raise no further notifications.
                if (showCarouselContent == value) return;

                showCarouselContent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// InitializeComponent must run first, because it creates the CarouselView element that
        /// InitializeCarouselView fills. The carousel is therefore built once for each page
        /// instance, not on each appearance.
        /// </summary>
        public WelcomePage()
        {
            InitializeComponent();
            InitializeCarouselView();
        }

        /// <summary>
        /// Each appearance starts a new timer, but after the first firing the setter sees no
        /// change, so returning to the page does not hide the carousel again.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Xamarin.Forms runs the StartTimer callback on the main thread, so setting the bound
            // property here is done on the UI thread.
            Device.StartTimer(TimeSpan.FromSeconds(3), () => //split intro and carousel module to improve performance
            {
                ShowCarouselContent = true;
                // Returning false stops the timer after one tick; returning true would repeat the
                // callback every three seconds.
                return false;
            });
        }

        /// <summary>
        /// Returning true marks the press as handled, so the page is not popped and the continue
        /// button is the only way forward.
        /// </summary>
        protected override bool OnBackButtonPressed() => true; //Disable hardware back

        /// <summary>
        /// Slides appear in list order, and the index sent on each swipe follows that order, e.g.
        /// index 0 is the team training slide and index 8 is the closing slide.
        /// </summary>
        private void InitializeCarouselView()
        {
            var carouselDataModels = new List<CarouselDataModel>
            {
                new CarouselDataModel
                {
                    // The first five slides share GenerateImageContent; the last four have their
                    // own builders because their layouts differ.
                    Title = Localization.WelcomeModule.WelcomeResource.TeamTrainingTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.TeamTrainingSubtitle,
                    AdditionalInformation = GenerateImageContent("TeamReporter.App.Shared.Resources.WelcomeModule.team_teaser.png")
                },
                new CarouselDataModel{
                    Title = Localization.WelcomeModule.WelcomeResource.FeedbackTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.FeedbackSubtitle,
                    AdditionalInformation = GenerateImageContent("TeamReporter.App.Shared.Resources.WelcomeModule.feedback_teaser.png")
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.TrainingTipsTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.TrainingTipsSubtitle,
                    AdditionalInformation = GenerateImageContent("TeamReporter.App.Shared.Resources.WelcomeModule.training_teaser.png")
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.ManikinTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.ManikinSubtitle,
                    AdditionalInformation = GenerateImageContent("TeamReporter.App.Shared.Resources.WelcomeModule.manikin_teaser.png")
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.ShocklinkTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.ShocklinkSubtitle,
                    AdditionalInformation = GenerateImageContent("TeamReporter.App.Shared.Resources.WelcomeModule.shocklink_teaser.png")
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.RythmsTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.RythmsSubtitle,
                    AdditionalInformation = GetRythmsViewContent()
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.FullVideoTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.FullVideoSubtitle,
                    AdditionalInformation = GetFullVideoViewContent()
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.TimelineTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.TimelineSubtitle,
                    AdditionalInformation = GetTimeLineViewContent()
                },
                new CarouselDataModel
                {
                    Title = Localization.WelcomeModule.WelcomeResource.MoreTitle,
                    Subtitle = Localization.WelcomeModule.WelcomeResource.MoreSubtitle,
                    AdditionalInformation = GetMoreViewContent()
                }
            };

            // The DataTemplate factory creates a new CarouselItemView for each item, each with 35
            // units of bottom margin.
            CarouselView.ItemTemplate = new DataTemplate(() => new Components.WelcomeModule.CarouselItemView { Margin = new Thickness(0, 0, 0, 35) });
            // The template is set before the source, so items are built with the custom view as
            // soon as the source is set.
            CarouselView.ItemsSource = carouselDataModels;
            // Attached only here, so it is added once for each page instance; the swiped index is
            // turned into a string and sent as the event's extra value.
            CarouselView.ItemSwiped += (s, e) => AnalyticProvider.TrackEvent(nameof(WelcomePage), Zalrevel.Events.Models.Enums.InteractionType.Click, "Carousel - Tab Page", Zalrevel.Events.Models.Enums.EventType.UserInteraction, e.Index.ToString());
        }

        /// <summary>
        /// The argument is an embedded-resource name (namespace path joined by dots), not a file
        /// path, and must match a resource embedded in the assembly.
        /// </summary>
        private StackLayout GenerateImageContent(string imagePath) => new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Children =
            {
                new Image
                {
                    // Inside a stack that fills the slide, CenterAndExpand centres the image
                    // vertically in the remaining space.
                    Source = ImageSource.FromResource(imagePath),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = 10
                }
            }
        };

        /// <summary>
        /// Closing slide: a single 32-point label, centred both ways, with 40 units of bottom
        /// margin.
        /// </summary>
        private StackLayout GetMoreViewContent() => new StackLayout
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 40),
            Children =
            {
                new Label
                {
                    // Colour and font come from StyleHelper lookups by key, so they follow the
                    // shared style definitions, not values set here.
                    Text = Localization.WelcomeModule.WelcomeResource.MoreWishesLabel,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = StyleHelper.GetColor("ColorPrimary"),
                    FontFamily = StyleHelper.GetFontFamily("Light"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontSize = 32
                }
            }
        };

        /// <summary>
        /// Rhythms slide, stacked top to bottom: a teaser image, a three-column grid holding the
        /// tap and hold labels, and a row of text followed by a tappable link.
        /// </summary>
        private StackLayout GetRythmsViewContent() => new StackLayout
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 30, 0, 40),
            Children =
            {
                new Image
                {
                    Source = ImageSource.FromResource("TeamReporter.App.Shared.Resources.WelcomeModule.rhythms_teaser.png"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin = 0
                },
                new Grid
                {
                    ColumnDefinitions = new ColumnDefinitionCollection
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    Padding = new Thickness(0, 5, 0, 30),
                    RowSpacing = 5,
                    Children =
                    {
                        {
                            new StackLayout
                            {
                                // The trailing 1, 0 after this stack go to Grid's
                                // Children.Add(view, left, top), placing it in column 1, row 0.
                                // Column 0 stays empty, so with three equal star columns the two
                                // labels fill the right two thirds.
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                {
                                    new Label
                                    {
                                        Text = Localization.WelcomeModule.WelcomeResource.RythmsTap,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        TextColor = StyleHelper.GetColor("ColorBlack"),
                                        FontFamily = StyleHelper.GetFontFamily("Light"),
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        FontSize = 27
                                    }
                                }
                            },
                            1, 0
                        },
                        {
                            new StackLayout
                            {
                                // Left padding is 20 on phones and 40 on every other idiom, which
                                // adds extra space between the tap and hold labels on larger
                                // screens.
                                Padding = new Thickness(Device.Idiom == TargetIdiom.Phone ? 20 : 40, 0, 0, 0),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Children =
                                {
                                    new Label
                                    {
                                        // Placed in column 2, row 0 by the trailing 2, 0
                                        // arguments.
                                        Text = Localization.WelcomeModule.WelcomeResource.RythmsHold,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        TextColor = StyleHelper.GetColor("ColorBlack"),
                                        FontFamily = StyleHelper.GetFontFamily("Light"),
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        FontSize = 27
                                    }
                                }
                            },
                            2, 0
                        }
                    }
                },
                new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(2, 20, 2, 0),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        new Label
                        {
                            // Plain text and the link label sit side by side in a horizontal
                            // stack; only the second label reacts to taps.
                            Text = Localization.WelcomeModule.WelcomeResource.RythmsGetShocklink,
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalTextAlignment = TextAlignment.Start,
                            TextColor = StyleHelper.GetColor("ColorBlack"),
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            FontSize = 17
                        },
                        new Label
                        {
                            Text = Localization.WelcomeModule.WelcomeResource.RythmsGetShocklinkLink,
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalTextAlignment = TextAlignment.Start,
                            TextColor = StyleHelper.GetColor("ColorPrimary"),
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            FontSize = 17,
                            GestureRecognizers =
                            {
                                new TapGestureRecognizer
                                {
                                    // BrowserLaunchMode.SystemPreferred asks Xamarin.Essentials
                                    // for the platform's in-app browser view rather than switching
                                    // to an external browser app.
                                    Command = new Command(() => Browser.OpenAsync(UriConstants.GetShocklinkUrl, BrowserLaunchMode.SystemPreferred))
                                }
                            }
                        }
                    }
                }
            }
        };

        /// <summary>
        /// Full-video slide: a fixed-height image above a description label, with 32 units between
        /// them.
        /// </summary>
        private StackLayout GetFullVideoViewContent() => new StackLayout
        {
            Spacing = 32,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            Padding = new Thickness(0),
            Children =
            {
                new Image
                {
                    // The 260 height request keeps the image from expanding, so the description
                    // keeps room below it.
                    Source = ImageSource.FromResource("TeamReporter.App.Shared.Resources.WelcomeModule.full_video_teaser.png"),
                    HeightRequest = 260,
                    VerticalOptions= LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0),
                },
                new Label
                {
                    Text = Localization.WelcomeModule.WelcomeResource.FullVideoDescription,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = StyleHelper.GetColor("ColorBlack"),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontSize = 17,
                    Padding = new Thickness(0)
                }
            }
        };

        /// <summary>
        /// Timeline slide: a grid holding only one image, set 10 units down from the top.
        /// </summary>
        private Grid GetTimeLineViewContent() => new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 10, 0, 0),
            Padding = new Thickness(0),
            Children =
            {
                new Image
                {
                    // AspectFit scales the image to fit the cell while keeping its proportions, so
                    // it is never cropped.
                    Source = ImageSource.FromResource("TeamReporter.App.Shared.Resources.WelcomeModule.timeline_teaser.png"),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0),
                }
            }
        };

        /// <summary>
        /// Event handler, async void because event handlers must return void; it sends a tracking
        /// event, writes the preference, then navigates exactly once on every path.
        /// </summary>
        private async void ContinueButton_Clicked(object sender, EventArgs e)
        {
            AnalyticProvider.TrackEvent(nameof(WelcomePage), Zalrevel.Events.Models.Enums.InteractionType.Open, "Continue Button", Zalrevel.Events.Models.Enums.EventType.UserInteraction);

            // Written before any branch, so it is stored whichever page comes next, including the
            // login page.
            Preferences.Set(ApplicationPreferences.IsFirstLaunch, false);

            // Either condition sends the user down the signed-in path. For example, a user who is
            // not authenticated but has the relogin flag set still reaches the session landing
            // page or the debrief page instead of the login page.
            if (UserManager.Current.IsAuthenticated || Preferences.Get(ApplicationPreferences.NeedReloginOnInternetAvailable, false))
            {
                // The debrief route is tried only when a pending session was flagged.
                if (Preferences.Get(ApplicationPreferences.HasPendingSession, false))
                {
                    // On a successful restore the user goes to the debrief page, and the early
                    // return skips the landing page.
                    if (SessionRecordingManager.RestoreLatestSessionData())
                    {
                        await NavigationHelper.RedirectToPage(new DebriefPage());
                        return;
                    }
                    // A failed restore clears the flag, so the next press goes straight to the
                    // landing page without trying again.
                    Preferences.Set(ApplicationPreferences.HasPendingSession, false);
                }

                // Reached when there was no pending session, or after a failed restore. No code
                // follows the await, so the thread the continuation resumes on makes no
                // difference.
                await NavigationHelper.RedirectToPage(new SessionLandingPage()).ConfigureAwait(false);
            }
            else
            {
                // Reached only when the user is not authenticated and no relogin is pending.
                await NavigationHelper.RedirectToPage(new LoginPage()).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Only records an analytics event; this handler itself opens nothing.
        /// </summary>
        private void ExplorerLink_Tapped(object sender, EventArgs e) => AnalyticProvider.TrackEvent(nameof(WelcomePage), Zalrevel.Events.Models.Enums.InteractionType.Open, "Here URL", Zalrevel.Events.Models.Enums.EventType.UserInteraction);

        /// <summary>
        /// Like ExplorerLink_Tapped, this sends only a tracking event, labelled for the upgrade
        /// options link.
        /// </summary>
        private void UpgradeLink_Tapped(object sender, EventArgs e) => AnalyticProvider.TrackEvent(nameof(WelcomePage), Zalrevel.Events.Models.Enums.InteractionType.Open, "Upgrade Options URL", Zalrevel.Events.Models.Enums.EventType.UserInteraction);
    }
}
