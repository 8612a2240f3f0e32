/*
 * Identifies sensors by 16-bit codes, so each takes two bytes. Named values group at 0x0001 to
 * 0x0002, 0x0008 to 0x000A and 0x0100 to 0x0101, and zero is unnamed.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum GenericSensorIdentification : UInt16
    {
        // ReSharper disable BadControlBracesIndent

        Vishay_VCNL4020       = 0x0001,
        Vishay_VCNL4010       = 0x0002,

        TI_LDC1612_Generic    = 0x0008,
        TI_LDC1612_Channel_0  = 0x0009,
        TI_LDC1612_Channel_1  = 0x000A,

        Kx112     = 0x0100,
        Lis2dh12  = 0x0101,

        // ReSharper restore BadControlBracesIndent
    }
}
