/*
 * Static class tagged ServiceDefinition that pairs the display name "Firmware Revision" with one
 * fixed Guid.
 */
using System;
using Zalrevel.Ble.Attributes;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class FirmwareRevisionServiceDefinition
    {
        public static readonly string Name = "Firmware Revision";
        public static readonly Guid Id = new Guid("00002A26-0000-1000-8000-00805f9b34fb");
    }
}
