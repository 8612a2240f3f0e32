/*
 * Bit set in a uint: bits 0, 2, 3 and 4 are named, and bit 1 is not.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Combine with |, so HandPositionScoring | PreVentUsage is 1 + 16 = 17; test a flag with
    /// HasFlag or &amp;.
    /// </summary>
    [Flags]
    public enum BlsDefaultSettingsFlags : uint
    {
        //# hand-position

        HandPositionScoring /*****************************************/ = (1 << 0),

        //# inflation-time

        InflationTimeScoring /****************************************/ = (1 << 2),

        //# ventilation-volume

        VentilationVolumeShallowScoring /*****************************/ = (1 << 3),

        //# pre-vent usage

        PreVentUsage /************************************************/ = (1 << 4)
    }
}
