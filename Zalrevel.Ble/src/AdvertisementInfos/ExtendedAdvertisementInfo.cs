/*
 * Abstract base for parsed manufacturer-data payloads: each subtype names its data type, and the
 * raw bytes are kept as passed, for ToString.
 */
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public abstract class ExtendedAdvertisementInfo : BindableObject, ILoggableObject
    {
        public abstract ZalrevelManufacturerDataType ZalrevelManufacturerDataType { get; }
        public byte[] VariableManufacturerDataBytes { get; }

        protected ExtendedAdvertisementInfo(byte[] variableManufacturerDataBytes)
        {
            // Stores the array reference without copying, so later changes the caller makes to the
            // array show through.
            VariableManufacturerDataBytes = variableManufacturerDataBytes;
        }

        public override string ToString() => VariableManufacturerDataBytes.ToDebugString();
    }
}
