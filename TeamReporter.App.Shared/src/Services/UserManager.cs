/*
 * Holds the signed-in user's identity and token as a process-wide singleton, together with a map
 * from rhythm number to shock button priority. That map is saved to and loaded from
 * UserSettingsStorageManager as a JSON array under one per-user key. Both the save and the load
 * therefore work only while the user is authenticated.
 */
using System.Collections.Generic;
using System.Linq;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Models.RecordingSessionModule;
using TeamReporter.App.Shared.Models.REST;
using TeamReporter.App.Shared.Constants;
using Newtonsoft.Json;

namespace TeamReporter.App.Shared.Services
{
    public class UserManager
    {
        public static UserManager Current { get; } = new UserManager();

        private UserManager() { }

        public bool IsAuthenticated { get; set; }

        public string UserId { get; set; }

        public string ClientId { get; set; }

        public string UserName { get; set; }

        public ForgotPasswordModel ForgotPasswordInfo { get; set; }

        public UserInfoModel UserInfo { get; set; } 

        public string Token { get; set; }

        /// <summary>
        /// Kept out of this object's JSON output; the map is stored separately through the two
        /// methods below.
        /// </summary>
        [JsonIgnore]
        public IDictionary<int, int> ShockLinkButtonData { get; set; } = new Dictionary<int, int>();

        public IDictionary<int, int> RestoreShockLinkButtonData()
        {
            // Gets null when nothing is stored or the user is not authenticated, because
            // GetSetting then falls back to its null default, and the method then returns null.
            var result = UserSettingsStorageManager.Current.GetSetting(ApplicationPreferences.ShockLinkButtonsOrderKey);
            
            if (!string.IsNullOrEmpty(result))
            {
                var deserialized = JsonConvert.DeserializeObject<IEnumerable<ShockLinkDataModel>>(result);

                foreach (var shockLinkItem in deserialized)
                {
                    // Entries are merged into the existing map instead of replacing it, and a
                    // repeated rhythm keeps the last priority read.
                    ShockLinkButtonData[shockLinkItem.Rhytm] = shockLinkItem.Priority;
                }

                return ShockLinkButtonData;
            }
            else
            {
                return null;
            }
        }

        public void UpdateShockLinkButtonData()
        {
            // An empty map writes nothing, so a value stored earlier stays in place.
            if (ShockLinkButtonData.Any())
            {
                var locatedData = new List<ShockLinkDataModel>();

                foreach (var item in ShockLinkButtonData)
                {
                    // Every entry gets the same type, taken from the manikin's skin at save time.
                    // For example, {3: 1} with an AED skin becomes one item with type AED, Rhytm 3
                    // and Priority 1.
                    locatedData.Add(new ShockLinkDataModel
                    {
                        ShockLinkType = ManikinManager.Current.HasAEDSkin ?
                            ShockLinkType.AED : ShockLinkType.ShockBtnTrigger,
                        Rhytm = item.Key,
                        Priority = item.Value
                    });
                }

                var serialized = JsonConvert.SerializeObject(locatedData.ToArray());

                UserSettingsStorageManager.Current.AddSetting(ApplicationPreferences.ShockLinkButtonsOrderKey, serialized);
            }
        }
    }
}
