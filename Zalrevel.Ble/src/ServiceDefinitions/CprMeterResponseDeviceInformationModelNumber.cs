using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseDeviceInformationModelNumber : CprMeterResponse
    {
        /// <summary>
        /// The model number in ASCII format.
        /// </summary>
        public string ModelNumber => Parameters.ToUtf8String(0, -1);

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {ModelNumber}";
    }
}
