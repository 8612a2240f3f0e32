using System;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.DfuControl
{
    /// <summary>
    /// Two wire forms: a 4-byte init command (0, node id, firmware level, exit flag) or a single
    /// byte 1 for the other command.
    /// </summary>
    public class DfuControlObject : IPredefinedReadableCharacteristicObject, IPredefinedWritableCharacteristicObject
    {
        public DfuControlObject(bool isInitDfuMode, CanModuleNodeId nodeId, FirmwareLevel firmwareLevel, bool shouldExitDfuModeAfterUpdate) : this(isInitDfuMode)
        {
            NodeId = nodeId;
            FirmwareLevel = firmwareLevel;
            ShouldExitDfuModeAfterUpdate = shouldExitDfuModeAfterUpdate;
        }

        public DfuControlObject(bool isInitDfuMode) : this()
        {
            IsInitDfuMode = isInitDfuMode;
        }

        public DfuControlObject()
        {
        }

        private bool IsInitDfuMode { get; set; }
        private CanModuleNodeId NodeId { get; set; }
        private FirmwareLevel FirmwareLevel { get; set; }
        private bool ShouldExitDfuModeAfterUpdate { get; set; }

        /// <summary>
        /// A leading byte read as false selects the 4-byte form; the remaining fields are read at
        /// fixed indexes 1 to 3 rather than through position.
        /// </summary>
        public void FromByteArray(byte[] byteArray)
        {
            var position = 0;
            IsInitDfuMode = !byteArray.ToBoolean(ref position);
            if (IsInitDfuMode)
            {
                NodeId = (CanModuleNodeId)byteArray[1];
                FirmwareLevel=(FirmwareLevel) byteArray[2];
                // Only exactly 1 counts as true here.
                ShouldExitDfuModeAfterUpdate = byteArray[3] == 1;
            }
        }

        public byte[] ToByteArray()
        {
            // The init form writes 0 in the first byte, and FromByteArray treats a false first
            // byte as init, so both directions use the same marker.
            if (IsInitDfuMode)
            {
                var objectArray = new byte[4];

                objectArray[0] = Convert.ToByte(0);
                objectArray[1] = Convert.ToByte((byte)NodeId);
                objectArray[2] = Convert.ToByte((byte)FirmwareLevel);
                objectArray[3] = Convert.ToByte(ShouldExitDfuModeAfterUpdate ? 1 : 0);

                return objectArray;
            }

            // The non-init form carries no node, level or exit flag.
            var resetArray = new byte[] { Convert.ToByte(1) };
            return resetArray;
        }

        public override string ToString()
        {
            return IsInitDfuMode == false ? "Setting DFU off" : $"Setting DFU on : {FirmwareLevel}, {NodeId}, ShouldExitDfuModeAfterUpdate = {ShouldExitDfuModeAfterUpdate}";
        }
    }
}
