/*
 * Snapshot of the host's security settings. Every field is optional. The bools are nullable so
 * that "unknown" (null, left out of the output) stays distinct from false. The lists are written
 * as JSON arrays when set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zalrevel.Events.Models.Common
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SecuritySettings
    {
        [JsonProperty("antivirus_list", Required = Required.Default)]
        public List<string> AntivirusList { get; set; }

        [JsonProperty("disable_uac", Required = Required.Default)]
        public bool? DisableUac { get; set; }

        [JsonProperty("firewall_antivirus", Required = Required.Default)]
        public string FirewallAntivirus { get; set; }

        [JsonProperty("firewall_enabled", Required = Required.Default)]
        public bool? FirewallEnabled { get; set; }

        [JsonProperty("uac_antivirus", Required = Required.Default)]
        public string UacAntivirus { get; set; }

        [JsonProperty("wifi_autoconnect", Required = Required.Default)]
        public List<string> WifiAutoconnect { get; set; }
    }
}
