using System;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseDeviceInformationFirmwareVersion : CprMeterResponse
    {
        /// <summary>
        /// The firmware version.
        /// </summary>
        public Version FirmwareVersion => new(Parameters.ToByte(0), Parameters.ToByte(1), (short)Parameters.ToUInt16(2), (int)Parameters.ToUInt32(4));

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {FirmwareVersion}";
    }
}
