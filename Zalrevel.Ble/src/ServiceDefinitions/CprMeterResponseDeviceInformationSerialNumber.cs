using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseDeviceInformationSerialNumber : CprMeterResponse
    {
        /// <summary>
        /// The serial number in ASCII format.
        /// </summary>
        public string SerialNumber => Parameters.ToUtf8String(0, -1);

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {SerialNumber}";
    }
}
