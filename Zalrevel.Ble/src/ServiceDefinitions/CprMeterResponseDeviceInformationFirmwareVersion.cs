/*
 * Decodes a firmware version from the first eight parameter bytes into a System.Version.
 */
using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseDeviceInformationFirmwareVersion : CprMeterResponse
    {
        /// <summary>
        /// The firmware version.
        /// </summary>
        public Version FirmwareVersion => new(Parameters.ToByte(0), Parameters.ToByte(1), Parameters.ToUInt16(2), (int)Math.Min(Parameters.ToUInt32(4), int.MaxValue));

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {FirmwareVersion}";
    }
}
