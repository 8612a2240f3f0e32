/*
 * Decodes the reply to a statistics control-point write: a response code, then an operation
 * parameter, read in order through one shared cursor.
 */
using System.Linq;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public class LsuStatisticsControlPointResponse : IPredefinedReadableCharacteristicObject
    {
        public LsuControlPointOperationResponseCode OperationResponseCode;

        public LsuOperationCodeParameters CodeParameters;

        public void FromByteArray(byte[] byteArray)
        {
            // Null or empty input returns early and leaves both fields at their previous values.
            if (byteArray is null || !byteArray.Any()) return;

            var index = 0;
            OperationResponseCode = byteArray.ToEnum<LsuControlPointOperationResponseCode>(ref index);
            CodeParameters = byteArray.ToEnum<LsuOperationCodeParameters>(ref index);
        }
    }
}
