/*
 * Builds the fixed two-entry menu for the session landing screen, pairing each entry with
 * localized titles and SVG icons loaded from embedded resources by name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.SessionFeedModule;
using TeamReporter.App.Shared.Models.Common;

namespace TeamReporter.App.Shared.ViewModels.SessionFeedModule
{
    public class SessionLandingViewModel : BaseViewModel
    {
        public ObservableCollection<MenuItemModel> MenuItems { get; }

        public SessionLandingViewModel() : base()
        {
            // The collection is filled once here and the property has no setter, so the view binds
            // to this single instance; Feed comes first and is the only entry that starts active,
            // and each entry carries one icon for each of its normal, active and disabled states.
            MenuItems = new ObservableCollection<MenuItemModel>(new List<MenuItemModel>
            {
                new MenuItemModel
                {
                    IconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.home_icon"),
                    ActiveIconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.home_icon_active"),
                    DisabledIconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.home_icon_disabled"),
                    IsActive = true,
                    Title =  SessionFeedResource.FeedMenuLabel,
                    ElementName = "Feed"
                },
                new MenuItemModel
                {
                    IconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.training_icon"),
                    ActiveIconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.training_icon_active"),
                    DisabledIconSource = EmbeddedResourceHelper.GetSvgSource("SessionFeedModule.training_icon_disabled"),
                    IsActive = false,
                    Title = SessionFeedResource.TrainMenuLabel,
                    ElementName = "Train"
                }
            });
        }
    }
}
