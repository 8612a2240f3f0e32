/*
 * Names one-byte CAN library identifiers with display text. Only 0x00, 0x01 and 0x03 are named, so
 * a received 0x02 casts to an unnamed value.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum CanModuleCanLibId : Byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Unknown" )] Unknown  = 0x00,
        [System.ComponentModel.Description("STM32F072" )] STM32F072 = 0x01,
        [System.ComponentModel.Description("STM32L431" )] STM32L431 = 0x03

        // ReSharper restore BadControlBracesIndent
    }

}
