/*
 * Names one-byte firmware level codes with display text. Only 0x02 and 0x03 are named, so zero,
 * the default, is unnamed.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum FirmwareLevel : Byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Can Module Application")] CanModuleApplication = 0x02,
        [System.ComponentModel.Description("Can Library"          )] CanLibrary           = 0x03

        // ReSharper restore BadControlBracesIndent
    }
}
