/*
 * Codes are 0, 10 to 13, 16 and 0xFF (255), with display texts in Description attributes.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    public enum ZalrevelManufacturerDataType
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("LittleScoring")]
        LittleScoring = 10,

        [Description("LittleStatistics")]
        LittleStatistics = 11,

        [Description("LittleDeviceInfo")]
        LittleDeviceInfo = 12,

        [Description("LittleSerialNumber")]
        LittleSerialNumber = 13,

        /// <summary>
        /// Shares the LittleSerialNumber description with value 13, so that text maps back to two
        /// members.
        /// </summary>
        [Description("LittleSerialNumber")]
        AedExtendedResponse = 16,

        [Description("ScanResponse")]
        ScanResponse = 0xFF,
    }
}
