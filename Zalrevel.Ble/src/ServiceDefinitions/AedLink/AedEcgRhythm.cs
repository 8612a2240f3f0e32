/*
 * Holds two ECG rhythm values, running and waiting, and converts them to and from a
 * characteristic's bytes. FromByteArray reads them in order with a shared position cursor, and
 * ToByteArray appends them in the same order, so the two directions stay symmetric.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.AedLink
{
    public class AedEcgRhythm : IPredefinedReadableCharacteristicObject,IPredefinedWritableCharacteristicObject
    {
        public AedEcgRhythms RunningEcg { get; set; }
        public AedEcgRhythms WaitingEcg { get; set; }
        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            RunningEcg = byteArray.ToEnum<AedEcgRhythms>(ref position);
            WaitingEcg = byteArray.ToEnum<AedEcgRhythms>(ref position);
        }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(RunningEcg)
                .Append(WaitingEcg)
                .ToByteArray();
        }
    }
}
