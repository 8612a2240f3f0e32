/*
 * Battery levels ordered from Full, value 0, down to Critical, value 4.
 */
namespace TeamReporter.App.Shared.Models.ConnectionModule
{
    public enum ManikinBatteryState
    {
        Full,
        High,
        Medium,
        Low,
        Critical,
    }
}
