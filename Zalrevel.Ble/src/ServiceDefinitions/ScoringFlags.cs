using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Flags; 0x03 means both compression and ventilation data are present.
    /// </summary>
    [Flags] public enum ScoringFlags : byte
    {
        // ReSharper disable BadControlBracesIndent

        Unknown       = 0x00,
        HasCompression = 0x01,
        HasVentilation = 0x02

        // ReSharper restore BadControlBracesIndent
    }
}
