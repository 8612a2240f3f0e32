/*
 * Describes the AED link GATT service: its name, its UUID, and one static accessor for each
 * characteristic. Each accessor is built from the characteristic's UUID, a display name and a
 * value type. The characteristic UUIDs follow the service UUID, counting up from 00400041 to
 * 00400046 in the first group, with the rest of the UUID the same.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.AedLink;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Link between the manikin and an AED trainer: AED events, the simulated ECG rhythm, the
    /// scenario and remote commands.
    /// </summary>
    [ServiceDefinition]
    public static class AedLinkServiceDefinition
    {
        /// <summary>
        /// This is a display name; the service is identified by Id.
        /// </summary>
        public static readonly string Name = "AED Link Service";
        public static readonly Guid Id = new ("00400040-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// The last AED event as a raw byte; 11 is a delivered shock.
        /// </summary>
        public static readonly CharacteristicAccessService<byte>                      AedEvent              = CharacteristicAccessService.CreateForByte(new Guid("00400041-D746-4092-84E7-DAD34863FE4A"), "AED Event");
        /// <summary>
        /// The ECG rhythm is decoded through Create into a structured AedEcgRhythm value. The four
        /// characteristics below carry single enum values through CreateForEnum.
        /// </summary>
        public static readonly CharacteristicAccessService<AedEcgRhythm>              EcgRhythm             = CharacteristicAccessService.Create<AedEcgRhythm>(new Guid("00400042-D746-4092-84E7-DAD34863FE4A"), "ECG Rhythm");
        public static readonly CharacteristicAccessService<ScenarioEnum>              Scenario              = CharacteristicAccessService.CreateForEnum<ScenarioEnum>(new Guid("00400043-D746-4092-84E7-DAD34863FE4A"), "Scenario");
        public static readonly CharacteristicAccessService<AedScenarioControlCommand> ScenarioControl       = CharacteristicAccessService.CreateForEnum<AedScenarioControlCommand>(new Guid("00400044-D746-4092-84E7-DAD34863FE4A"), "Scenario Control");
        /// <summary>
        /// The value is a PadsStatus, which overrides the pads state that the device simulates.
        /// </summary>
        public static readonly CharacteristicAccessService<PadsStatus>                SimulatedPadsOverride = CharacteristicAccessService.CreateForEnum<PadsStatus>(new Guid("00400045-D746-4092-84E7-DAD34863FE4A"), "Simulated Pads Override");
        public static readonly CharacteristicAccessService<AedRemoteControlCommands>  AedRemoteControl      = CharacteristicAccessService.CreateForEnum<AedRemoteControlCommands>(new Guid("00400046-D746-4092-84E7-DAD34863FE4A"), "AED Remote Control");
    }
}
