/*
 * Describes the standard Battery Service and its Battery Level characteristic, both identified by
 * 16-bit SIG UUIDs widened to 128 bits.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Constants;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// The Bluetooth SIG Battery Service.
    /// </summary>
    [ServiceDefinition]
    public static class BatteryServiceDefinition
    {
        public static readonly string Name = "Battery Service";
        /// <summary>
        /// 0x180F is the SIG's 16-bit UUID for the Battery Service and 0x2A19 is the one for
        /// Battery Level; adding the base extension makes each a full 128-bit UUID.
        /// </summary>
        public static readonly Guid Id = new Guid("0000180F" + BluetoothSigConstants.StandardGuidExtension);

        /// <summary>
        /// Remaining charge in percent, 0 to 100.
        /// </summary>
        public static readonly CharacteristicAccessService<byte> BatteryLevel = CharacteristicAccessService.CreateForByte(new Guid("00002A19" + BluetoothSigConstants.StandardGuidExtension), "Battery Level");
    }
}
