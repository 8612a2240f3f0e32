/*
 * Maps the Ventilation Service's characteristics to their GUIDs, display names and decoders.
 * Structured records go through Create with a decoder type, while single values use the typed
 * factories for ushort, enum and boolean. The complete event and the wave each have two
 * descriptors: the Obsolete ones decode with the scaled byte readers and the One Ml ones with the
 * ushort readers. Both members of each pair yield the same base type, and the Obsolete attribute
 * flags any use of the older fields.
 */
using System;
using Zalrevel.Ble.Attributes;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.ServiceDefinitions.Ventilation;

namespace Zalrevel.Ble.ServiceDefinitions
{
    [ServiceDefinition]
    public static class VentilationServiceDefinition
    {
        public static readonly string Name = "Ventilation Service";
        public static readonly Guid Id = new Guid("00500050-D746-4092-84E7-DAD34863FE4A");

        /// <summary>
        /// Both complete event descriptors produce a VentilationCompleteEvent subtype, so code that
        /// reads PeakVolume through the base class works with either; a payload still has to go
        /// through the matching descriptor, because the two formats differ in length by one byte.
        /// </summary>
        public static readonly CharacteristicAccessService<VentilationCompleteEventOneMl> VentilationCompleteEventOneMl = CharacteristicAccessService.Create<VentilationCompleteEventOneMl>(new Guid("0050005A-D746-4092-84E7-DAD34863FE4A"), "Ventilation Complete Event One Ml");
        [Obsolete("Deprecated")]
        public static readonly CharacteristicAccessService<VentilationCompleteEventOld> VentilationCompleteEvent = CharacteristicAccessService.Create<VentilationCompleteEventOld>(new Guid("00500054-D746-4092-84E7-DAD34863FE4A"), "Ventilation Complete Event");

        public static readonly CharacteristicAccessService<VentilationWaveOneMl> VentilationWaveOneMl = CharacteristicAccessService.Create<VentilationWaveOneMl>(new Guid("00500059-D746-4092-84E7-DAD34863FE4A"), "Ventilation Wave One Ml");
        [Obsolete("Deprecated")]
        public static readonly CharacteristicAccessService<VentilationWaveOld> VentilationWave = CharacteristicAccessService.Create<VentilationWaveOld>(new Guid("00500051-D746-4092-84E7-DAD34863FE4A"), "Ventilation Wave");

        /// <summary>
        /// Inactivity time is a bare ushort decoded by CreateForUInt16, with no wrapper class.
        /// </summary>
        public static readonly CharacteristicAccessService<ushort> VentilationInactivityTime = CharacteristicAccessService.CreateForUInt16(new Guid("00500053-D746-4092-84E7-DAD34863FE4A"), "Ventilation Inactivity Time");
        public static readonly CharacteristicAccessService<VentilationPressureWave> VentilationPressureWave = CharacteristicAccessService.Create<VentilationPressureWave>(new Guid("00500055-D746-4092-84E7-DAD34863FE4A"), "Ventilation Pressure Wave");
        public static readonly CharacteristicAccessService<HeadTiltState> HeadTiltState = CharacteristicAccessService.CreateForEnum<HeadTiltState>(new Guid("00500057-D746-4092-84E7-DAD34863FE4A"), "Head Tilt State");
        public static readonly CharacteristicAccessService<VentilationPeakPressure> VentilationPeakPressure = CharacteristicAccessService.Create<VentilationPeakPressure>(new Guid("00500056-D746-4092-84E7-DAD34863FE4A"), "Ventilation Peak Pressure");
        /// <summary>
        /// MaskSealStatus and MaskSealActivationLevel only decode, while AirwayObstruction also
        /// implements the writable interface.
        /// </summary>
        public static readonly CharacteristicAccessService<MaskSealStatus> MaskSealStatus = CharacteristicAccessService.Create<MaskSealStatus>(new Guid("0050005C-D746-4092-84E7-DAD34863FE4A"), "Mask Seal Status");
        public static readonly CharacteristicAccessService<bool> JawTrustState = CharacteristicAccessService.CreateForBoolean(new Guid("00500058-D746-4092-84E7-DAD34863FE4A"), "Jaw Trust State");
        public static readonly CharacteristicAccessService<MaskSealActivationLevel> MaskSealActivationLevel = CharacteristicAccessService.Create<MaskSealActivationLevel>(new Guid("0050005D-D746-4092-84E7-DAD34863FE4A"), "Mask Seal Circe or Activation Level");
        public static readonly CharacteristicAccessService<AirwayObstruction> AirwayObstruction = CharacteristicAccessService.Create<AirwayObstruction>(new Guid("0050005B-D746-4092-84E7-DAD34863FE4A"), "Airway Obstruction");
    }
}
