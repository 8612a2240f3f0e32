/*
 * The units a depth can be shown in; Millimeters is value 0, the default.
 */
namespace TeamReporter.App.Shared.Models.Common
{
    public enum DepthUnits
    {
        Millimeters,
        Inches,
    }
}
