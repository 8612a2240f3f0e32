/*
 * A read-only characteristic value holding a scenario number and a frame number. Both are read in
 * order from the start of the array, and the frame number is read as a single byte and widened
 * into the UInt32 property.
 */
using System;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.AedLink
{
    public class ScenarioStatus : IPredefinedReadableCharacteristicObject
    {
        public ScenarioEnum ScenarioNumber { get; set; }
        public UInt32 ScenarioFrameNumber { get; set; }
        
        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            ScenarioNumber = byteArray.ToEnum<ScenarioEnum>(ref position);
            ScenarioFrameNumber = byteArray.ToByte(ref position);
        }
    }
}
