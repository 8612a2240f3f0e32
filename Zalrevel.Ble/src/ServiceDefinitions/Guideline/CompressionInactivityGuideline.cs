using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Guideline
{
    /// <summary>
    /// Holds seven single-byte settings: three minimum flow-time percentages for single-rescuer,
    /// two-rescuer and compressions-only CPR, then four feedback timeouts in seconds for the
    /// warning, minor, moderate and high alert levels. FromByteArray and ToByteArray process them
    /// in this exact order, so each value's position in the seven-byte payload follows from its
    /// place in the sequence. Inserting or reordering a field in one method but not the other
    /// shifts every later value.
    /// </summary>
    public class CompressionInactivityGuideline : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public byte MinimumAcceptedFlowTimePercentageForSingleRescuerCpr { get; set; }
        public byte MinimumAcceptedFlowTimePercentageForTwoRescuerCpr { get; set; }
        public byte MinimumAcceptedFlowTimePercentageForCompressionsOnly { get; set; }
        public byte WarningFeedbackTimeoutInSeconds { get; set; }
        public byte MinorAlertFeedbackTimeoutInSeconds { get; set; }
        public byte ModerateAlertFeedbackTimeoutInSeconds { get; set; }
        public byte HighAlertFeedbackTimeoutInSeconds { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var offset = 0;
            // Bytes 0 to 2 are the percentages. As bytes they range from 0 to 255, and nothing
            // here limits them to 100.
            MinimumAcceptedFlowTimePercentageForSingleRescuerCpr = byteArray.ToByte(ref offset);
            MinimumAcceptedFlowTimePercentageForTwoRescuerCpr = byteArray.ToByte(ref offset);
            MinimumAcceptedFlowTimePercentageForCompressionsOnly = byteArray.ToByte(ref offset);
            // Bytes 3 to 6 are the timeouts, ordered from the least to the most severe alert
            // level.
            WarningFeedbackTimeoutInSeconds = byteArray.ToByte(ref offset);
            MinorAlertFeedbackTimeoutInSeconds = byteArray.ToByte(ref offset);
            ModerateAlertFeedbackTimeoutInSeconds = byteArray.ToByte(ref offset);
            HighAlertFeedbackTimeoutInSeconds = byteArray.ToByte(ref offset);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(MinimumAcceptedFlowTimePercentageForSingleRescuerCpr)
                .Append(MinimumAcceptedFlowTimePercentageForTwoRescuerCpr)
                .Append(MinimumAcceptedFlowTimePercentageForCompressionsOnly)
                .Append(WarningFeedbackTimeoutInSeconds)
                .Append(MinorAlertFeedbackTimeoutInSeconds)
                .Append(ModerateAlertFeedbackTimeoutInSeconds)
                .Append(HighAlertFeedbackTimeoutInSeconds)
                .ToByteArray();
        }

        /// <summary>
        /// Prints all seven values, comma-separated, in payload order.
        /// </summary>
        public override string ToString()
        {
            return $"{MinimumAcceptedFlowTimePercentageForSingleRescuerCpr}, {MinimumAcceptedFlowTimePercentageForTwoRescuerCpr}, {MinimumAcceptedFlowTimePercentageForCompressionsOnly}, {WarningFeedbackTimeoutInSeconds}, {MinorAlertFeedbackTimeoutInSeconds}, {ModerateAlertFeedbackTimeoutInSeconds}, {HighAlertFeedbackTimeoutInSeconds}";
        }
    }
}
