/*
 * Base page that hides the navigation bar and back button, turns on the iOS safe area, and locks
 * orientation to landscape or portrait from IsLandscapeMode. Each time a page appears, it
 * re-applies the lock for itself and for the BaseContentPages on the modal stack, stamps the time
 * and reports an Open event. On leaving, it reports a Close event with the time spent. One static
 * task, shared by every subclass, holds the iOS safe-area insets once any page has appeared.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Zalrevel.Events.Models;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using Plugin.DeviceOrientation;
using Plugin.DeviceOrientation.Abstractions;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;
using Page = Xamarin.Forms.Page;

namespace TeamReporter.App.Shared.Views.Pages
{
    public abstract class BaseContentPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Because this is static, whichever page appears first completes it, and every later
        /// caller of GetSafeAreaAsync gets those same insets.
        /// </summary>
        private static readonly TaskCompletionSource<Thickness> SafeAreaTaskCompletionSource = new TaskCompletionSource<Thickness>();

        private bool _isLandscapeMode;
        private DateTime _pageAppearingDateTime;

        public bool IsLandscapeMode
        {
            get => _isLandscapeMode;
            set
            {
                if (_isLandscapeMode == value) return;
                _isLandscapeMode = value;
                OnPropertyChanged();
            }
        }

        public DateTime PageAppearingDateTime
        {
            get => _pageAppearingDateTime;
            set
            {
                if (DateTime.Equals(_pageAppearingDateTime, value)) return;
                _pageAppearingDateTime = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets the flag, then locks the orientation: landscape uses LandscapeFlipped on iOS and
        /// Landscape elsewhere, and false locks portrait.
        /// </summary>
        public void SetupDisplayMode(bool isLandscapeMode) // bug: https://forums.xamarin.com/discussion/143169/invalidoperationexception-in-watchappearance-when-locking-screen-orientation
        {
            IsLandscapeMode = isLandscapeMode;

            if (isLandscapeMode)
            {
                if (Device.RuntimePlatform == Device.iOS)
                    CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.LandscapeFlipped);
                else
                    CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Landscape);
            }
            else
                CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Portrait);
        }

        protected BaseContentPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            NavigationPage.SetHasBackButton(this, false);

            BackgroundColor = StyleHelper.GetColor("ColorWhite");
            On<iOS>()
                .SetUseSafeArea(true) // more info here: https://developer.xamarin.com/recipes/ios/universal_ios_app/adjust_for_the_iphone_x_safe_area/
                .SetPrefersStatusBarHidden(StatusBarHiddenMode.False);
        }

        protected static Task<Thickness> GetSafeAreaAsync()
        {
            return SafeAreaTaskCompletionSource.Task;
        }

        protected override void OnAppearing()
        {
            SetupDisplayMode(IsLandscapeMode);
            // Modal pages are locked again after this page, in stack order, so the last
            // BaseContentPage on the modal stack sets the final orientation.
            if (Navigation?.ModalStack != null && Navigation.ModalStack.Count > 0)
            {
                foreach (var page in Navigation.ModalStack)
                {
                    if (page is BaseContentPage pageDetail)
                    {
                        pageDetail.SetupDisplayMode(pageDetail.IsLandscapeMode);
                    }
                }
            }

            // The IsCompleted check stops SetResult from throwing on any later appearance, so the
            // insets read on the first appearance are kept for good.
            if (!SafeAreaTaskCompletionSource.Task.IsCompleted)
                SafeAreaTaskCompletionSource.SetResult(On<iOS>().SafeAreaInsets());

            base.OnAppearing();
            // This is stamped after base.OnAppearing, so OnDisappearing can measure how long the
            // page was visible.
            PageAppearingDateTime = DateTime.UtcNow;

            AnalyticProvider.TrackEvent(GetType().Name, InteractionType.Open);
        }

        protected override void OnDisappearing()
        {
            // Only landscape pages undo their lock, so the next page starts from portrait.
            if (IsLandscapeMode)
            {
                CrossDeviceOrientation.Current.LockOrientation(DeviceOrientations.Portrait);
            }

            base.OnDisappearing();

            // For example, appearing at 10:00:00 UTC and leaving at 10:02:05 sends "00:02:05". The
            // hh format drops whole days, so a span of 25 hours shows as "01:00:00".
            var timeDifference = DateTime.UtcNow - PageAppearingDateTime;
            AnalyticProvider.TrackEvent(GetType().Name, InteractionType.Close, value: timeDifference.ToString(@"hh\:mm\:ss"));
        }
    }
}
