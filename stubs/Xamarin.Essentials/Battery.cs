// Stand-in for Xamarin.Essentials.Battery: the charge of this machine's battery from
// /sys/class/power_supply, or full (1.0) on a machine without one.
using System.IO;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class Battery
    {
        public static double ChargeLevel
        {
            get
            {
                const string supplies = "/sys/class/power_supply";
                var capacity = Directory.Exists(supplies)
                    ? Directory.GetDirectories(supplies, "BAT*").Select(d => Path.Combine(d, "capacity")).FirstOrDefault(File.Exists)
                    : null;
                return capacity != null && int.TryParse(File.ReadAllText(capacity).Trim(), out var percent) ? percent / 100.0 : 1.0;
            }
        }
    }
}
