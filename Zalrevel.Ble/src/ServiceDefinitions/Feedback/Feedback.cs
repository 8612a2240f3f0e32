/*
 * A read-only characteristic value. FromByteArray reads two bytes in order and casts them to the
 * feedback type and level enums, so a byte with no named member still becomes a numeric enum
 * value.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Feedback
{
    public class Feedback : IPredefinedReadableCharacteristicObject
    {
        public FeedbackType FeedbackType { get; set; }
        public FeedbackLevel FeedbackLevel { get; set; }

        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            FeedbackType=(FeedbackType)byteArray.ToByte(ref position);
            FeedbackLevel = (FeedbackLevel)byteArray.ToByte(ref position);
        }
    }
}
