/*
 * Parses an AED advertisement payload into read-only properties. The constructor first reads a
 * fixed header of counters, one flag byte and one scenario-state byte, all in order. It then walks
 * a run of type-length chunks that carry the serial number and the firmware versions. Every
 * property goes through the base class's GetValue/SetValue and has a private setter, so values
 * come only from this parsing. A chunk with a type the switch does not match is logged and stepped
 * over, so the chunks after it are still read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Helpers;
using Zalrevel.Helpers.Logging;

namespace Zalrevel.Ble.AdvertisementInfos
{
    public class ExtendedAdvertisementInfoAed : ExtendedAdvertisementInfo
    {
        /// <summary>
        /// These are the type ids carried in each chunk's header byte. Any id not matched by a case
        /// below, Unknown (0) included, goes to the warning branch.
        /// </summary>
        protected enum ZalrevelScanResponsePduTypeId : byte
        {
            ProfileCompatibilityMatrix = 0x04,

            Unknown = 0x00,
            SerialNumber = 0x01,
            FirmwareVersionFullFormat = 0x02,
            FirmwareVersionShortFormat = 0x03,
        }

        public string SerialNumber
        {
            // Stays null unless a SerialNumber chunk is present in the variable part.
            [DebuggerStepThrough] get => GetValue(defaultValue: default(string));
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public Version FirmwareVersionFullFormat
        {
            // Both firmware versions are assigned only when their own chunk appears, so either,
            // both or neither may be set.
            [DebuggerStepThrough] get => GetValue<Version>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public Version FirmwareVersionShortFormat
        {
            [DebuggerStepThrough] get => GetValue<Version>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public ProfileCompatibilityMatrix ProfileCompatibilityMatrix
        {
            [DebuggerStepThrough] get => GetValue(defaultValue: ProfileCompatibilityMatrix.NotSet);
            [DebuggerStepThrough] private set => SetValue(value);
        }

        ///////////////

        public ushort HashOfPairedRemoteClient
        {
            [DebuggerStepThrough] get => GetValue<ushort>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        /// <summary>
        /// Not read from the payload: the constructor derives it from HashOfPairedRemoteClient.
        /// </summary>
        public bool IsPaired
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        ///////////////

        public uint TimeStampInMs
        {
            [DebuggerStepThrough] get => GetValue<uint>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public byte AudioVolumePercentage
        {
            [DebuggerStepThrough] get => GetValue<byte>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public byte NumberOfAvailableScenarios
        {
            [DebuggerStepThrough] get => GetValue<byte>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public byte CurrentScenarioIndex
        {
            [DebuggerStepThrough] get => GetValue<byte>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public byte ShockCounter
        {
            [DebuggerStepThrough] get => GetValue<byte>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public byte AudioLanguageId
        {
            [DebuggerStepThrough] get => GetValue<byte>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        /// <summary>
        /// This flag and the six after it each come from one bit of the same header byte, in the
        /// order they are assigned in the constructor.
        /// </summary>
        public bool IsPadsConnectorPluggedIn
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsPadsPlacedOnManikin
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsShockableRhythm
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsAedModeFullyAutomatic
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsChildModeEnabled
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsMetronomeEnabledDuringCpr
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public bool IsDeviceConfigured
        {
            [DebuggerStepThrough] get => GetValue<bool>();
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public AedScenarioState AedScenarioState
        {
            // Reports NotStarted until the constructor stores the state read from the header.
            [DebuggerStepThrough] get => GetValue(defaultValue: AedScenarioState.NotStarted);
            [DebuggerStepThrough] private set => SetValue(value);
        }

        public override ZalrevelManufacturerDataType ZalrevelManufacturerDataType => ZalrevelManufacturerDataType.AedExtendedResponse;

        public ExtendedAdvertisementInfoAed(byte[] byteArray)
            : base(byteArray)
        {
            // The same ref offset is passed to each reader, so each field starts where the
            // previous one ended; reordering these lines shifts every later field.
            var currOffset = 0;
            TimeStampInMs                 = byteArray.ToUInt32(ref currOffset);
            HashOfPairedRemoteClient      = byteArray.ToUInt16(ref currOffset);
            AudioVolumePercentage         = byteArray.ToByte(ref currOffset);
            NumberOfAvailableScenarios    = byteArray.ToByte(ref currOffset);
            CurrentScenarioIndex          = byteArray.ToByte(ref currOffset);
            ShockCounter                  = byteArray.ToByte(ref currOffset);
            AudioLanguageId               = byteArray.ToByte(ref currOffset);

            // The flag byte is turned into a bit string and reversed, so bits[n] is the n-th
            // character from the end of ToBitsString's text; the seven flags below index into it.
            var bits = byteArray.ToByte(ref currOffset).ToBitsString().Reverse().ToArray();
            // Only the upper-nibble helper's result for this byte becomes the scenario state;
            // nothing else in that byte is read here.
            AedScenarioState              = (AedScenarioState) byteArray.ToByte(ref currOffset).GetUpperNibbleBitsAsNewByte();
            currOffset                    += 2; // skipping the 2nd byte s unused (2 bytes total = 4 nibbles)

            // Must come after HashOfPairedRemoteClient is read, since it tests that value.
            IsPaired                      = HashOfPairedRemoteClient != 0xFFFF; // 0xFFFF is the hash for device which is not paired with any remote client
            IsPadsConnectorPluggedIn      = bits[0] == '1';
            IsPadsPlacedOnManikin         = bits[1] == '1';
            IsShockableRhythm             = bits[2] == '1';
            IsAedModeFullyAutomatic       = bits[3] == '1';
            IsChildModeEnabled            = bits[4] == '1';
            IsMetronomeEnabledDuringCpr   = bits[5] == '1';
            IsDeviceConfigured            = bits[6] == '1';
            currOffset                    += 1;

            // The chunks start at the offset reached after the fixed header, and the loop below
            // walks the base class's VariableManufacturerDataBytes from that point.
            var i = currOffset;

            //////////////////////////////////////////////////////////

            while (i < VariableManufacturerDataBytes.Length)
            {
                // Each chunk starts with one header byte: the upper-nibble helper gives its type
                // id and the lower-nibble helper gives its payload length.
                var typeSizeByte = VariableManufacturerDataBytes[i];
                var type = (ZalrevelScanResponsePduTypeId) typeSizeByte.GetUpperNibbleBitsAsNewByte();
                var length = typeSizeByte.GetLowerNibbleBitsAsNewByte();

                // Skip/Take copies up to length bytes after the header; if the chunk runs past the
                // end of the array, Take simply returns fewer bytes.
                var extractedBytes = VariableManufacturerDataBytes.Skip(i + 1).Take(length).ToArray();

                switch (type)
                {
                    case ZalrevelScanResponsePduTypeId.ProfileCompatibilityMatrix:
                        break;
                    
                    // The whole payload is decoded as UTF-8, with no trimming or checks here.
                    case ZalrevelScanResponsePduTypeId.SerialNumber:
                        SerialNumber = extractedBytes.ToUtf8String();
                        break;

                    case ZalrevelScanResponsePduTypeId.FirmwareVersionFullFormat:
                        // byte first,
                        // byte second,
                        // int16 third,
                        // int16 fourth
                        var firmwareVersionFullFormatMajor    = extractedBytes[0];
                        var firmwareVersionFullFormatMinor    = extractedBytes[1];
                        // BitConverter reads in the machine's byte order. The payload needs at
                        // least six bytes, or the indexing or the conversion throws out of the
                        // constructor. A build or revision with its top bit set reads as negative,
                        // which the Version constructor rejects with an exception.
                        var firmwareVersionFullFormatBuild    = BitConverter.ToInt16(extractedBytes, 2);
                        var firmwareVersionFullFormatRevision = BitConverter.ToInt16(extractedBytes, 4);
                        FirmwareVersionFullFormat             = new Version(firmwareVersionFullFormatMajor, firmwareVersionFullFormatMinor, firmwareVersionFullFormatBuild, firmwareVersionFullFormatRevision);
                        break;

                    case ZalrevelScanResponsePduTypeId.FirmwareVersionShortFormat:
                        // The short format needs only two bytes, major and minor, and yields a
                        // two-part Version.
                        var firmwareVersionShortFormatMajor = extractedBytes[0];
                        var firmwareVersionShortFormatMinor = extractedBytes[1];
                        FirmwareVersionShortFormat = new Version(firmwareVersionShortFormatMajor, firmwareVersionShortFormatMinor);
                        break;

                    default:
                        // This only logs; parsing goes on, because the step below uses the
                        // declared length whatever the type.
                        this.Warn($"Failed to parse '{typeSizeByte}' : typeId={type}; chunkLength={length}");
                        break;
                }

                // Steps past the header byte and the declared payload. For example, a chunk at
                // i=12 with length 6 covers bytes 13 to 18, and the next header is read at 19. A
                // length of 0 still advances by one, so the loop always ends.
                i += length + 1;
            } // while (i < VariableManufacturerDataBytes.Length)
        }
    }
}
