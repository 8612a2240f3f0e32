/*
 * Values 0x04 and 0x06 share bit 0x04, so HasFlag(Detected_OverridePadsOff) is also true for
 * NotDetected_OverridePadsOn.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [Flags]
    public enum OverridePadsEnum : byte
    {
        // ReSharper disable BadControlBracesIndent

        NotDetected               = 0x00,
        Detected                  = 0x01,
        Detected_OverridePadsOff  = 0x04,
        NotDetected_OverridePadsOn= 0x06

        // ReSharper restore BadControlBracesIndent
    }
}
