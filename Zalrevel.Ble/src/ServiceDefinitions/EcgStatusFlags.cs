/*
 * Two independent bits; 0x03 means pulse-giving and shockable together.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [Flags] public enum EcgStatusFlags : byte
    {
        IsPulseGivingRhythm = 0x01,
        IsShockable         = 0x02
    }
}
