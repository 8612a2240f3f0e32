/*
 * Builds the top bar in code as a five-column grid holding, from left to right, a back arrow, a
 * title, a battery level, a manikin icon and a user icon. Each icon's visibility follows a
 * bindable property of the bar itself, while the title follows the binding context the bar
 * inherits. One factory turns an embedded SVG and a tap handler into each icon. The handlers run
 * the caller's back command or pop a page, or open other pages through NavigationHelper, with the
 * manikin icon's target chosen by the connection state.
 */
using System.Windows.Input;
using FFImageLoading.Svg.Forms;
using TeamReporter.App.Shared.Converters;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Views.Controls;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.ProfileModule;
using Xamarin.Forms;

namespace TeamReporter.App.Shared.Views.Components.Common
{
    /// <summary>
    /// The bar on top of the app's pages: a back arrow, the title of the page it is bound to, the
    /// manikin's battery, a manikin icon that opens the manikin's information (or the connection
    /// page when none is connected) and a user icon that opens the profile.
    /// </summary>
    public class TopBar : Grid
    {
        /// <summary>
        /// All visibility flags default to false, so a bar declared with no settings shows only the
        /// title and the user icon.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty =
            BindableProperty.Create(nameof(HasBackButton), typeof(bool), typeof(TopBar), false);

        public static readonly BindableProperty HideUserIconProperty =
            BindableProperty.Create(nameof(HideUserIcon), typeof(bool), typeof(TopBar), false);

        public static readonly BindableProperty BackButtonCommandProperty =
            BindableProperty.Create(nameof(BackButtonCommand), typeof(ICommand), typeof(TopBar), null);

        public static readonly BindableProperty IsBatteryLevelIconVisibleProperty =
            BindableProperty.Create(nameof(IsBatteryLevelIconVisible), typeof(bool), typeof(TopBar), false);

        public static readonly BindableProperty IsConnectToManikinIconVisibleProperty =
            BindableProperty.Create(nameof(IsConnectToManikinIconVisible), typeof(bool), typeof(TopBar), false);

        public TopBar()
        {
            HeightRequest = 56;
            Padding = new Thickness(16, 0);
            ColumnSpacing = 12;
            // Only the second column is star-sized, so the title takes whatever width the four
            // auto-sized icon columns leave; the column indexes used below fix the left-to-right
            // order of the children.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var backButton = CreateIcon("TopBar.back_arrow", "TopBarBackButton", OnBackTapped);
            // These visibility bindings name the bar as their source so they ignore the binding
            // context, which stays free for the title binding.
            backButton.SetBinding(IsVisibleProperty, new Binding(nameof(HasBackButton), source: this));
            Children.Add(backButton, 0, 0);

            var title = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                FontSize = 18
            };
            // No source is given, so the path Title resolves against whatever binding context the
            // bar inherits or is given; a context without a Title property shows nothing.
            title.SetBinding(Label.TextProperty, nameof(Page.Title));
            Children.Add(title, 1, 0);

            var batteryLevel = new BatteryLevel { VerticalOptions = LayoutOptions.Center };
            batteryLevel.SetBinding(IsVisibleProperty, new Binding(nameof(IsBatteryLevelIconVisible), source: this));
            Children.Add(batteryLevel, 2, 0);

            var manikinIcon = CreateIcon("TopBar.manikin_icon", "TopBarManikinButton", OnManikinTapped);
            manikinIcon.SetBinding(IsVisibleProperty, new Binding(nameof(IsConnectToManikinIconVisible), source: this));
            Children.Add(manikinIcon, 3, 0);

            var userIcon = CreateIcon("TopBar.user_icon", "TopBarUserButton", OnUserTapped);
            // The converter flips the value because the property says hide while IsVisible says
            // show: HideUserIcon false gives a visible icon.
            userIcon.SetBinding(IsVisibleProperty, new Binding(nameof(HideUserIcon), source: this, converter: new NegateBooleanConverter()));
            Children.Add(userIcon, 4, 0);
        }

        public bool HasBackButton
        {
            get => (bool)GetValue(HasBackButtonProperty);
            set => SetValue(HasBackButtonProperty, value);
        }

        public bool HideUserIcon
        {
            get => (bool)GetValue(HideUserIconProperty);
            set => SetValue(HideUserIconProperty, value);
        }

        /// <summary>
        /// Run by the back arrow; without it the arrow goes back one page.
        /// </summary>
        public ICommand BackButtonCommand
        {
            get => (ICommand)GetValue(BackButtonCommandProperty);
            set => SetValue(BackButtonCommandProperty, value);
        }

        public bool IsBatteryLevelIconVisible
        {
            get => (bool)GetValue(IsBatteryLevelIconVisibleProperty);
            set => SetValue(IsBatteryLevelIconVisibleProperty, value);
        }

        public bool IsConnectToManikinIconVisible
        {
            get => (bool)GetValue(IsConnectToManikinIconVisibleProperty);
            set => SetValue(IsConnectToManikinIconVisibleProperty, value);
        }

        /// <summary>
        /// Every icon is 24 by 24 and vertically centred; the automation id gives UI automation a
        /// fixed name for each button, and the tap recognizer is the only input the icon reacts to.
        /// </summary>
        private static View CreateIcon(string svgName, string automationId, System.EventHandler tapped)
        {
            var icon = new SvgCachedImage
            {
                AutomationId = automationId,
                HeightRequest = 24,
                WidthRequest = 24,
                VerticalOptions = LayoutOptions.Center,
                Source = EmbeddedResourceHelper.GetSvgSource(svgName)
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += tapped;
            icon.GestureRecognizers.Add(tapGestureRecognizer);
            return icon;
        }

        private async void OnBackTapped(object sender, System.EventArgs e)
        {
            // A set command replaces the default back navigation entirely; it runs with a null
            // parameter and its CanExecute is not consulted.
            if (BackButtonCommand != null)
            {
                BackButtonCommand.Execute(null);
                return;
            }

            // Without a command, the bar pops the top page of the navigation stack reached through
            // its own Navigation property.
            await Navigation.PopAsync();
        }

        private async void OnManikinTapped(object sender, System.EventArgs e)
        {
            // The connection state is read at tap time, so the same icon opens the manikin's
            // information when connected and the connection page, with AfterNavigationType.None,
            // when not.
            if (ManikinManager.Current.IsConnected)
            {
                await NavigationHelper.OpenModal(new ManikinInfoPage());
            }
            else
            {
                await NavigationHelper.OpenModal(new ConnectionPage(ConnectionPage.AfterNavigationType.None));
            }
        }

        private async void OnUserTapped(object sender, System.EventArgs e)
        {
            // Unlike the manikin icon, the profile is reached through RedirectToPage rather than
            // opened as a modal.
            await NavigationHelper.RedirectToPage(new ProfilePage());
        }
    }
}
