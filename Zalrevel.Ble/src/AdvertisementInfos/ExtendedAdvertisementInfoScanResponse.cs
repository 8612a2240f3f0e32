/*
 * Decodes a scan response into four optional values: a serial number, two firmware versions and a
 * profile compatibility matrix. The constructor walks the bytes chunk by chunk and fills whichever
 * property each chunk's type selects. ToString lists all four values for logging.
 */
using System;
using System.Linq;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    /// <summary>
    /// Parses a scan response: a run of chunks, each one header byte (type in the upper nibble,
    /// data length in the lower nibble) followed by its data, as in the AED extended response.
    /// Fields whose chunk is missing stay null (NotSet for the profile).
    /// </summary>
    public class ExtendedAdvertisementInfoScanResponse : ExtendedAdvertisementInfo
    {
        /// <summary>
        /// The upper nibble of a chunk's header byte names its type. Upper nibbles of 0 or from 5
        /// to 15 match no member and fall to the default case.
        /// </summary>
        private enum ScanResponseChunkType : byte
        {
            SerialNumber = 0x01,
            FirmwareVersionFullFormat = 0x02,
            FirmwareVersionShortFormat = 0x03,
            ProfileCompatibilityMatrix = 0x04,
        }

        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.ScanResponse;

        public string SerialNumber { get; }
        public Version FirmwareVersionFullFormat { get; }
        public Version FirmwareVersionShortFormat { get; }
        public ProfileCompatibilityMatrix ProfileCompatibilityMatrix { get; } = ProfileCompatibilityMatrix.NotSet;

        /// <summary>
        /// For example, the bytes 0x32 0x01 0x04 0x41 0x02 decode as two chunks. Header 0x32 has
        /// type 3 and length 2, so data [1, 4] gives FirmwareVersionShortFormat 1.4 and i moves to
        /// 3. Header 0x41 has type 4 and length 1, so data [2] is cast to the matrix and i moves to
        /// 5, which ends the loop.
        /// </summary>
        public ExtendedAdvertisementInfoScanResponse(byte[] variableManufacturerDataBytes) : base(variableManufacturerDataBytes)
        {
            var i = 0;
            while (i < VariableManufacturerDataBytes.Length)
            {
                var typeSizeByte = VariableManufacturerDataBytes[i];
                var type = (ScanResponseChunkType)typeSizeByte.GetUpperNibbleBitsAsNewByte();
                var length = typeSizeByte.GetLowerNibbleBitsAsNewByte();
                // The lower nibble caps a chunk's data at 15 bytes. If the length runs past the
                // end of the array, Take returns only the bytes that are left.
                var data = VariableManufacturerDataBytes.Skip(i + 1).Take(length).ToArray();

                switch (type)
                {
                    case ScanResponseChunkType.SerialNumber:
                        // If a type appears more than once, the later chunk overwrites the earlier
                        // value.
                        SerialNumber = data.ToUtf8String();
                        break;
                    // byte major, byte minor, int16 build, int16 revision
                    case ScanResponseChunkType.FirmwareVersionFullFormat:
                        // The build and revision are read with BitConverter, so they use the
                        // platform's byte order.
                        FirmwareVersionFullFormat = new Version(data[0], data[1], BitConverter.ToInt16(data, 2), BitConverter.ToInt16(data, 4));
                        break;
                    case ScanResponseChunkType.FirmwareVersionShortFormat:
                        FirmwareVersionShortFormat = new Version(data[0], data[1]);
                        break;
                    case ScanResponseChunkType.ProfileCompatibilityMatrix:
                        ProfileCompatibilityMatrix = (ProfileCompatibilityMatrix)data[0];
                        break;
                    default:
                        // An unknown chunk is only logged; its length still comes from the header,
                        // so parsing carries on with the next chunk.
                        this.Warn($"Failed to parse '{typeSizeByte}' : typeId={type}; chunkLength={length}");
                        break;
                }

                // Steps over the header byte and the data, so a chunk of length 0 still moves i
                // forward by one and the loop always ends.
                i += length + 1;
            }
        }

        /// <summary>
        /// Writes one line per property; a property that was never set appears as an empty value.
        /// </summary>
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoScanResponse)}.{nameof(SerialNumber)}={SerialNumber}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoScanResponse)}.{nameof(FirmwareVersionFullFormat)}={FirmwareVersionFullFormat}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoScanResponse)}.{nameof(FirmwareVersionShortFormat)}={FirmwareVersionShortFormat}");
            sb.AppendLine($"{nameof(ExtendedAdvertisementInfoScanResponse)}.{nameof(ProfileCompatibilityMatrix)}={ProfileCompatibilityMatrix}");
            return $"{sb}";
        }
    }
}
