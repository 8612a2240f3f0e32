/*
 * Decodes a read-only payload in two four-byte halves. The first half holds the default scoring
 * switches and the default pre-ventilation choice; the second holds flags saying which of those
 * settings may be changed. Each half becomes its own bit array and is read at the fixed positions
 * listed in the comments. The default half uses the same layout as BlsClientOverrideSettings, with
 * bits 4 and 5 forming the pre-ventilation value.
 */
using System;
using System.Collections;
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    public class BlsDefaultSettings : IPredefinedReadableCharacteristicObject
    {
        public bool IsHandPositionScoringEnabledByDefault { get; set; }
        public bool IsInflationTimeScoringEnabledByDefault { get; set; }
        public bool IsVentilationVolumeShallowScoringEnabledByDefault { get; set; }
        public PreVentilationsUsageCommand PreVentilationsUsageByDefault { get; set; }
        public bool IsHandPositionScoringWritable { get; set; }
        public bool IsInflationTimeScoringWritable { get; set; }
        public bool IsVentilationVolumeShallowScoringWritable { get; set; }
        public bool IsPreVentilationsUsageWritable { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            // Only the first four bytes feed this bit array, so bits from the writable half cannot
            // land in positions 0 to 5 here.
            var defaultSettings = new BitArray(byteArray.Take(4).ToArray());
            // [0] IsHandPositionScoringEnabledByDefault
            // [1] IsInflationTimeScoringEnabledByDefault
            // [2] IsVentilationVolumeShallowScoringEnabledByDefault
            // [3] N/A (padding)
            // [4] PreVentilationsUsageByDefault first bit
            // [5] PreVentilationsUsageByDefault second bit
            // [6 - 30] N/A
            // [31] N/A (padding)
            var defaultSettingsAsInts = defaultSettings.Cast<bool>().Select(bit => bit == false ? 0 : 1).ToArray();
            IsHandPositionScoringEnabledByDefault = defaultSettingsAsInts[0] == 1;
            IsInflationTimeScoringEnabledByDefault = defaultSettingsAsInts[1] == 1;
            IsVentilationVolumeShallowScoringEnabledByDefault = defaultSettingsAsInts[2] == 1;
            // The two bits combine as high then low, so bit 5 set and bit 4 clear yields 2 before
            // the cast.
            PreVentilationsUsageByDefault = (PreVentilationsUsageCommand) (defaultSettingsAsInts[5] * 2 + defaultSettingsAsInts[4]);
            

            var writableSettingsFlags = byteArray.ToUInt32(ref offset);
            // [0] IsHandPositionScoringWritable
            // [1] IsInflationTimeScoringWritable
            // [2] IsVentilationVolumeShallowScoringWritable
            // [3] N/A (padding)
            // [4] IsPreVentilationsUsageWritable
            // [5] N/A (padding)
            var writableSettings = new BitArray(byteArray.Skip(4).Take(4).ToArray());
            var writableSettingsAsInts = writableSettings.Cast<bool>().Select(bit => (bit == false ? 0 : 1)).ToArray();
            IsHandPositionScoringWritable = writableSettingsAsInts[0] == 1;
            IsInflationTimeScoringWritable = writableSettingsAsInts[1] == 1;
            IsVentilationVolumeShallowScoringWritable = writableSettingsAsInts[2] == 1;
            // Unlike the defaults, pre-ventilation writability is a single flag at position 4,
            // with position 3 left as padding.
            IsPreVentilationsUsageWritable = writableSettingsAsInts[4] == 1;
        }
    }
}
