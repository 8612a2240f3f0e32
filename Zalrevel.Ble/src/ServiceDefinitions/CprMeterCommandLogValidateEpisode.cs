/*
 * Builds the validate-episode command. Its only parameter is the IsValid flag, appended through
 * ByteArrayBuilder.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterCommandLogValidateEpisode : CprMeterCommand
    {
        public override CprMeterMessageId MessageId => CprMeterMessageId.CPRM_BLE_COMMAND_LG_VALIDATE_EPISODE;

        public bool IsValid { get; }
        
        public CprMeterCommandLogValidateEpisode(bool isValid) => IsValid = isValid;

        /// <summary>
        /// Parameters are rebuilt on every access from the immutable IsValid value.
        /// </summary>
        public override byte[] Parameters => new ByteArrayBuilder().Append(IsValid).ToByteArray();

        public override string ToString() => $"{MessageId} | {SequenceNumber} | {IsValid}";
    }
}
