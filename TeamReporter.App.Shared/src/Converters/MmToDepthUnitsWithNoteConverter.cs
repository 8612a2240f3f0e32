/*
 * Formats a millimetre depth in the units the user saved in settings. The setting is read on each
 * conversion, so a change of units shows on the next binding update.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using TeamReporter.App.Shared.Constants;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Localization.ProfileModule;
using TeamReporter.App.Shared.Models.Common;
using TeamReporter.App.Shared.Services;

namespace TeamReporter.App.Shared.Converters
{
    /// <summary>
    /// A depth in millimetres as text in the user's chosen units with the unit after it, e.g.
    /// "55 mm" or "2.17 in".
    /// </summary>
    public class MmToDepthUnitsWithNoteConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value shows as 0.
            var mm = System.Convert.ToSingle(value ?? 0, CultureInfo.InvariantCulture);

            // If the saved text does not parse, TryParse leaves the enum's default value and its
            // result is ignored.
            Enum.TryParse(UserSettingsStorageManager.Current.GetSetting(ManikinSettingsConstants.DepthUnits, DepthUnits.Millimeters.ToString()),
                out DepthUnits depthUnits);

            // Numbers are formatted in the binding culture, so the decimal separator can be a
            // comma.
            return depthUnits == DepthUnits.Inches
                ? $"{MathHelper.ConvertMmToInches(mm).ToString(culture)} {ProfileResource.In}"
                : $"{mm.ToString(culture)} {ProfileResource.Mm}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
