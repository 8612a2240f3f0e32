/*
 * Bit set of five independent status bits with None as zero, e.g. 0x14 is IsActive | IsValid.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [Flags] public enum GuidelinesStatusFlag : byte
    {
        // ReSharper disable BadControlBracesIndent

        None      = 0x00,
        IsDefault = 0x01,
        IsOfficial= 0x02,
        IsActive  = 0x04,
        IsReadOnly= 0x08,
        IsValid   = 0x10

        // ReSharper restore BadControlBracesIndent
    }
}
