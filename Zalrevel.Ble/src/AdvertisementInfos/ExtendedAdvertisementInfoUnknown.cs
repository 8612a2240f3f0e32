using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.AdvertisementInfos
{
    /// <summary>
    /// Payload of a data type this library does not decode; only the raw bytes are kept.
    /// </summary>
    public class ExtendedAdvertisementInfoUnknown : ExtendedAdvertisementInfo
    {
        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.Unknown;

        public ExtendedAdvertisementInfoUnknown(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
        }
    }
}
