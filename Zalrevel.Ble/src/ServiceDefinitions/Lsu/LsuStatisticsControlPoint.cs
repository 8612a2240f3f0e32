/*
 * Builds a write payload of an operation code followed by its parameter, appended in that order
 * through ByteArrayBuilder.
 */
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuStatisticsControlPoint : IPredefinedWritableCharacteristicObject
    {
        public LsuControlPointOperationCode OperationCode { get; set; }

        public LsuOperationCodeParameters CodeParameters { get; set; }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(OperationCode)
                .Append(CodeParameters)
                .ToByteArray();
        }
    }
}
