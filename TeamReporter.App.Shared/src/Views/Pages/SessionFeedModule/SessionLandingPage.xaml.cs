/*
 * Hosts a bottom-navigation page whose header title and active tab follow SelectedItemIndex, an
 * index into ViewModel.MenuItems. OnAppearing first applies the connectivity state, which toggles
 * top-bar icons and enables or disables every menu item. It then logs an analytics event and
 * refreshes the feed if the feed tab is selected. Tapping a menu item goes through
 * BottomNavigationBar_ItemTapped. That handler either routes to a manikin connection flow or calls
 * ChangeActiveItem, which keeps the IsActive flags and SelectedItemIndex in step.
 */
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zalrevel.Events.Models.Enums;
using InteractionType = Zalrevel.Events.Models.Enums.InteractionType;
using Autofac;
using Plugin.BluetoothLE;

using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Services;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.ViewModels.SessionFeedModule;
using TeamReporter.App.Shared.Views.Pages.ConnectionModule;
using TeamReporter.App.Shared.Views.Pages.SummaryModule;
using TeamReporter.App.Shared.Models;
using Device = Xamarin.Forms.Device;

namespace TeamReporter.App.Shared.Views.Pages.SessionFeedModule
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionLandingPage : BaseContentPage<SessionLandingViewModel>
    {
        private bool _isNoInternetConnectionVisible;
        /// <summary>
        /// Defaults to 0, which makes Title start as the session feed title.
        /// </summary>
        private int _selectedItemIndex;

        public bool IsNoInternetConnectionVisible
        {
            get => _isNoInternetConnectionVisible;
            private set
            {
                if (_isNoInternetConnectionVisible == value) return;
                _isNoInternetConnectionVisible = value;
                OnPropertyChanged();
            }
        }

        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            private set
            {
                if (_selectedItemIndex == value) return;
                _selectedItemIndex = value;
                // Title is derived from the index, so its change is raised too; without it the
                // header would keep the old text.
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only index 0 gives the session feed title; any other index, such as 1, gives the
        /// training settings title.
        /// </summary>
        public string Title => SelectedItemIndex == 0 ?
                Localization.SessionFeedModule.SessionFeedResource.Title
                : Localization.TrainingSettingsModule.TrainingSettingsResource.Title;

        public SessionLandingPage()
        {
            InitializeComponent();
            InitializeUI();
        }
        public void SetNoInternetConnectionVisibility()
        {
            // Unknown is handled like None, so the offline state also shows when connectivity
            // cannot be determined.
            if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.Unknown)
            {
                // Passing true clears every active flag and disables all menu items.
                ChangeBottomNavigationButtonsState(true);
                IsNoInternetConnectionVisible = true;
                topBar.HideUserIcon = true;
                topBar.IsBatteryLevelIconVisible = false;
                topBar.IsConnectToManikinIconVisible = false;
            }
            else
            {
                ChangeBottomNavigationButtonsState(false);
                IsNoInternetConnectionVisible = false;
                topBar.HideUserIcon = false;
                topBar.IsBatteryLevelIconVisible = true;
                topBar.IsConnectToManikinIconVisible = true;

                // Online with saved sessions already held, the status is set and nothing reloads;
                // with none, the status is reset and the feed view loads sessions.
                if (SessionStorageManager.Current.SavedSessionsForDisaplaying.Any())
                {
                    SessionStorageManager.Current.SavedSessionsStatus = SavedSessionStatus.HasSession;
                }
                else
                {
                    SessionStorageManager.Current.SavedSessionsStatus = SavedSessionStatus.Unkown;
                    sessionFeedView.LoadSessions();
                }
            }
        }

        public void ChangeSelectedTab(int index)
        {
            // The index must be a valid position in MenuItems; it is not range-checked here.
            var menuItem = ViewModel.MenuItems[index];

            ChangeActiveItem(menuItem);
        }

        public void RefreshSessionFeed()
        {
            // The check compares the selected item's localized title with the feed label, so it
            // depends on both using the same resource text.
            if(ViewModel.MenuItems[SelectedItemIndex].Title == Localization.SessionFeedModule.SessionFeedResource.FeedMenuLabel)
            {
                // Skipping while the view model is busy avoids starting a second refresh on top of
                // one in progress; a null command does nothing, and the returned task is not
                // awaited.
                if (sessionFeedView.BindingContext is SessionFeedViewModel sessionFeedViewModel && sessionFeedViewModel.IsBusy == false)
                {
                    sessionFeedViewModel.RefreshCommand?.ExecuteAsync();
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var status = CrossBleAdapter.Current.Status;
            // The connectivity state is applied before the analytics event and the refresh, so the
            // menu flags are current when the selected item's name is logged.
            SetNoInternetConnectionVisibility();
            AnalyticProvider.TrackEvent(
                nameof(SessionLandingPage),
                InteractionType.Open,
                null,
                Zalrevel.Events.Models.Enums.EventType.UserInteraction,
                ViewModel.MenuItems[SelectedItemIndex].ElementName);
            RefreshSessionFeed();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so back is consumed only when the
            // previous page is DebriefPage; otherwise default handling runs.
            return NavigationHelper.PreviousPageIs<DebriefPage>();
        }

        private void InitializeUI()
        {
            // The aspect ratio picks the margin: 2400/1080 ≈ 2.22 gives 45, while 1920/1080 ≈ 1.78
            // gives 60. The chosen value becomes the right margin, and the bottom margin is fixed
            // at 25.
            var phoneScreenRatio = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Width;
            var bottomMargin = phoneScreenRatio > 2 ? 45 : 60;
            StartTrainingSessionLabel.Margin = new Thickness(0, 0, bottomMargin, 25);
        }

        async void BottomNavigationBar_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps are ignored while offline, which matches the menu items having been disabled.
            if(Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.Unknown)
            {
                return;
            }

            // Tapping the item that is already active does nothing.
            if (e.Item is MenuItemModel menuItem && !menuItem.IsActive)
            {
                // With no manikin connected, the Train item does not switch tabs here; it asks the
                // user to connect, and ConnectionPage is told to continue to the train page
                // afterwards.
                if (menuItem.Title == Localization.SessionFeedModule.SessionFeedResource.TrainMenuLabel && !ManikinManager.Current.IsConnected)
                {
                    var confirm = await DisplayAlert(Localization.SessionFeedModule.SessionFeedResource.NeedManikinConnectionAlertTitle, Localization.SessionFeedModule.SessionFeedResource.NeedManikinConnectionAlertDescription, Localization.SessionFeedModule.SessionFeedResource.NeedManikinConnectionAlertConnectButtonText, Localization.SessionFeedModule.SessionFeedResource.NeedManikinConnectionAlertSkipButtonText);
                    if (confirm)
                    {
                        // Location permission is requested first, and a denial ends the flow
                        // without navigating.
                        var permissionResult = await PermissionManager.Current.RequestPermissionAndCustomPopupBeforeAndAfter(new Xamarin.Essentials.Permissions.LocationWhenInUse());
                        if (permissionResult != PermissionStatus.Granted)
                        {
                            return;
                        }

                        // Android 12 and later also needs the BLE permission, resolved from the
                        // app container; a denial also stops the flow.
                        if (Device.RuntimePlatform == Device.Android && DeviceInfo.Version >= Version.Parse("12.0"))
                        {
                            var permissionBleResult = await PermissionManager.Current.RequestPermissionAndCustomPopupAfter(App.Container.Resolve<BlePermission>());
                            if (permissionBleResult != PermissionStatus.Granted)
                            {
                                return;
                            }
                        }

                        await NavigationHelper.OpenModal(new ConnectionPage(ConnectionPage.AfterNavigationType.TrainPage));
                    }
                }
                else
                {
                    ChangeActiveItem(menuItem);
                }
            }
        }

        private void ChangeActiveItem(MenuItemModel menuItem)
        {            
            // Only items equal to menuItem become active, and all others are cleared. If menuItem
            // is not in the list, nothing is active and SelectedItemIndex stays unchanged.
            foreach (var item in ViewModel.MenuItems)
            {
                if (item.Equals(menuItem))
                {
                    item.IsActive = true;
                    SelectedItemIndex = ViewModel.MenuItems.IndexOf(item);
                    AnalyticProvider.TrackEvent(
                        nameof(SessionLandingPage),
                        InteractionType.Open,
                        null,
                        Zalrevel.Events.Models.Enums.EventType.UserInteraction,
                        item.ElementName);
                }
                else
                {
                    item.IsActive = false;
                }
            }
        }

        private void ChangeBottomNavigationButtonsState(bool isDisabled)
        {
            foreach (var item in ViewModel.MenuItems)
            {
                item.IsActive = false;
                item.IsDisabled = isDisabled;
            }
            // On re-enabling, the remembered SelectedItemIndex gets its active flag back, so the
            // selected tab survives an offline period.
            if(!isDisabled)
            {
                ViewModel.MenuItems[SelectedItemIndex].IsActive = true;
            }
        }
    }
}
