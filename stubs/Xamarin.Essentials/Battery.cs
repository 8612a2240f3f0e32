// Stand-in for Xamarin.Essentials.Battery: the charge of this machine's battery from
// /sys/class/power_supply, or full (1.0) on a machine without one. The setting TEAMREPORTER_BATTERY
// (a percentage) stands for the phone's charge instead, to run the low-battery paths.
using System;
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class Battery
    {
        public const string LevelSetting = "TEAMREPORTER_BATTERY";

        public static double ChargeLevel
        {
            get
            {
                if (int.TryParse(Environment.GetEnvironmentVariable(LevelSetting), out var setPercent))
                    return setPercent / 100.0;

                const string supplies = "/sys/class/power_supply";
                var capacity = Directory.Exists(supplies)
                    ? Directory.GetDirectories(supplies, "BAT*").Select(d => Path.Combine(d, "capacity")).FirstOrDefault(File.Exists)
                    : null;
                return capacity != null && int.TryParse(File.ReadAllText(capacity).Trim(), out var percent) ? percent / 100.0 : 1.0;
            }
        }
    }
}
