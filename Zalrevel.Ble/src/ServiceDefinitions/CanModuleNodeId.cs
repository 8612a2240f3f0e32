/*
 * Assigns each CAN node address a named member with display text, stored in one byte. Several
 * members are aliases that share a value, such as a Left member equal to its Both member, so a
 * byte from the bus maps to a value, not to one name. For a shared value, ToString and
 * Enum.GetName return one of the alias names, and which one is not defined. A Description looked
 * up through that name can therefore be any alias's text. Compare by value, not by name or
 * description.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// These values are not interchangeable with CanModuleBoardType even where names match. Cpr is
    /// 0x0B here but 0x08 there, Compressor 0x6E against 0x0F, and SimbabyBladders 0x46 against
    /// 0x0C, so casting one enum to the other through its byte picks a different member.
    /// </summary>
    public enum CanModuleNodeId : Byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Unknown"                        )] Unknown                   = 0x00,
        /// <summary>
        /// Named addresses are sparse: 0x03 to 0x09 have no member, and casts of those bytes give
        /// unnamed values.
        /// </summary>
        [System.ComponentModel.Description("Simulation Engine"              )] SimulationEngine           = 0x01,
        [System.ComponentModel.Description("Battery & Power"                )] BatteryAndPower           = 0x02,
        /// <summary>
        /// Ecglink and Aedlink both equal 0x0A, so a switch cannot have a case for each; the
        /// compiler rejects two case labels with the same constant.
        /// </summary>
        [System.ComponentModel.Description("ECG Link"                       )] Ecglink                   = 0x0A,
        [System.ComponentModel.Description("AED Link"                       )] Aedlink                   = 0x0A,
        /// <summary>
        /// Compression and Cpr both equal 0x0B and differ only in their description text.
        /// </summary>
        [System.ComponentModel.Description("Compression measurement module" )] Compression               = 0x0B,
        [System.ComponentModel.Description("Combined Ventilation and Compression module" )] Cpr                     = 0x0B,
        /// <summary>
        /// Where a site has Both, Left and Right members, Both equals Left and Right is Left + 1,
        /// here 0x0C, 0x0C and 0x0D. The same holds for airway pressure (0x1E, 0x1F), pneumothorax
        /// bladders (0x46, 0x47), chest rise (0x6B, 0x6C) and lung restriction (0x6F, 0x70).
        /// </summary>
        [System.ComponentModel.Description("Ventilation measurement module Both" )] Ventilation               = 0x0C,
        [System.ComponentModel.Description("Ventilation measurement module Left" )] VentilationLeft           = 0x0C,
        [System.ComponentModel.Description("Ventilation measurement module Right")] VentilationRight          = 0x0D,
        /// <summary>
        /// From here to 0x17, pairs put Left on the even value and Right on the odd one, e.g.
        /// EyeLeft 0x16 and EyeRight 0x17.
        /// </summary>
        [System.ComponentModel.Description("Bp Cuff Pressure Left"          )] BpCuffPressureLeft        = 0x14,
        [System.ComponentModel.Description("Bp Cuff Pressure Right"         )] BpCuffPressureRight       = 0x15,
        [System.ComponentModel.Description("Eye Left"                       )] EyeLeft                   = 0x16,
        [System.ComponentModel.Description("Eye Right"                      )] EyeRight                  = 0x17,
        [System.ComponentModel.Description("Capillary Refill Central"       )] CapillaryRefillCentral    = 0x18,
        [System.ComponentModel.Description("Capillary Refill Peripheral"    )] CapillaryRefillPeripheral = 0x19,
        [System.ComponentModel.Description("Xiphoid"                        )] Xiphoid                   = 0x1A,
        /// <summary>
        /// MovementBabyLeft is odd (0x1B) and MovementBabyRight even (0x1C), so parity alone cannot
        /// tell left from right across the whole enum.
        /// </summary>
        [System.ComponentModel.Description("Movement Baby Left"             )] MovementBabyLeft          = 0x1B,
        [System.ComponentModel.Description("Movement Baby Right"            )] MovementBabyRight         = 0x1C,
        [System.ComponentModel.Description("Stomach Distension"             )] StomachDistension         = 0x1D,
        [System.ComponentModel.Description("Diff Pressure Airway Both"      )] DiffPressureAirway        = 0x1E,
        [System.ComponentModel.Description("Diff Pressure Airway Left"      )] DiffPressureAirwayLeft    = 0x1E,
        [System.ComponentModel.Description("Diff Pressure Airway Right"     )] DiffPressureAirwayRight   = 0x1F,

        /// <summary>
        /// Three prototype addresses occupy 0x2F to 0x31, directly below the pulse block, and 0x20
        /// to 0x2E are unnamed.
        /// </summary>
        [System.ComponentModel.Description("PROTOTYPE 1"                    )] Prototype1                = 0x2F,
        [System.ComponentModel.Description("PROTOTYPE 2"                    )] Prototype2                = 0x30,
        [System.ComponentModel.Description("PROTOTYPE 3"                    )] Prototype3                = 0x31,

        /// <summary>
        /// Pulse sites fill 0x32 to 0x3F in pairs, with Left even and Right = Left + 1, e.g.
        /// PulseFemoralLeft 0x38 and PulseFemoralRight 0x39. PulseUmbilicus at 0x40 has no side,
        /// and 0x41 to 0x45 are unnamed.
        /// </summary>
        [System.ComponentModel.Description("Pulse Brachial Left"            )] PulseBrachialLeft         = 0x32,
        [System.ComponentModel.Description("Pulse Brachial Right"           )] PulseBrachialRight        = 0x33,
        [System.ComponentModel.Description("Pulse Radial Left"              )] PulseRadialLeft           = 0x34,
        [System.ComponentModel.Description("Pulse Radial Right"             )] PulseRadialRight          = 0x35,
        [System.ComponentModel.Description("Pulse Carotid Left"             )] PulseCarotidLeft          = 0x36,
        [System.ComponentModel.Description("Pulse Carotid Right"            )] PulseCarotidRight         = 0x37,
        [System.ComponentModel.Description("Pulse Femoral Left"             )] PulseFemoralLeft          = 0x38,
        [System.ComponentModel.Description("Pulse Femoral Right"            )] PulseFemoralRight         = 0x39,
        [System.ComponentModel.Description("Pulse Dorsalis Left"            )] PulseDorsalisLeft         = 0x3A,
        [System.ComponentModel.Description("Pulse Dorsalis Right"           )] PulseDorsalisRight        = 0x3B,
        [System.ComponentModel.Description("Pulse Popliteal Left"           )] PulsePoplitealLeft        = 0x3C,
        [System.ComponentModel.Description("Pulse Popliteal Right"          )] PulsePoplitealRight       = 0x3D,
        [System.ComponentModel.Description("Pulse Posterior Tibialis Left" )] PulsePosteriorTibialisLeft = 0x3E,
        [System.ComponentModel.Description("Pulse Posterior Tibialis Right")] PulsePosteriorTibialisRight= 0x3F,
        [System.ComponentModel.Description("Pulse Umbilicus"                )] PulseUmbilicus            = 0x40,

        /// <summary>
        /// SimbabyBladders, BladderPneumothorax and BladderPneumothoraxLeft all equal 0x46: three
        /// aliases for one address.
        /// </summary>
        [System.ComponentModel.Description("Simbaby Bladders"               )] SimbabyBladders           = 0x46,
        [System.ComponentModel.Description("Bladder Pneumothorax Both"      )] BladderPneumothorax       = 0x46,
        [System.ComponentModel.Description("Bladder Pneumothorax Left"      )] BladderPneumothoraxLeft   = 0x46,
        [System.ComponentModel.Description("Bladder Pneumothorax Right"     )] BladderPneumothoraxRight  = 0x47,

        /// <summary>
        /// The Secrection members run 0x56 to 0x5C, one per value, and 0x48 to 0x55 are unnamed.
        /// </summary>
        [System.ComponentModel.Description("Secrection Mouth"               )] SecrectionMouth           = 0x56,
        [System.ComponentModel.Description("Secrection Nose"                )] SecrectionNose            = 0x57,
        [System.ComponentModel.Description("Secrection Ears"                )] SecrectionEars            = 0x58,
        [System.ComponentModel.Description("Secrection Eyes"                )] SecrectionEyes            = 0x59,
        [System.ComponentModel.Description("Secrection Froth"               )] SecrectionFroth           = 0x5A,
        [System.ComponentModel.Description("Secrection Sweat"               )] SecrectionSweat           = 0x5B,
        [System.ComponentModel.Description("Secrection Urine"               )] SecrectionUrine           = 0x5C,
        [System.ComponentModel.Description("Decreased Cervical Motion"      )] DecreasedCervicalMotion   = 0x5D,
        [System.ComponentModel.Description("Airway Pharyngeal Obstruction"  )] AirwayPharyngealObstruction = 0x5E,
        [System.ComponentModel.Description("Airway Laryngospasm"            )] AirwayLaryngospasm        = 0x5F,
        [System.ComponentModel.Description("Airway Tongue Edema"            )] AirwayTongueEdema         = 0x60,
        [System.ComponentModel.Description("Airway Tongue Fallback"         )] AirwayTongueFallback      = 0x61,
        [System.ComponentModel.Description("Airway Trismus"                 )] AirwayTrismus             = 0x62,
        [System.ComponentModel.Description("Headtilt And Jawthrust"         )] HeadtiltAndJawthrust      = 0x63,
        /// <summary>
        /// Ecgleads (0x64) is a node address, unrelated to CanModuleBoardType.EcgLeads, which is
        /// 0x06.
        /// </summary>
        [System.ComponentModel.Description("ECG Leads"                     )] Ecgleads                  = 0x64,
        [System.ComponentModel.Description("Compressor Outlet"              )] CompressorOutlet          = 0x65,
        /// <summary>
        /// Seizure jumps to 0x68, leaving 0x66 and 0x67 unnamed. CompressorOutlet at 0x65 and
        /// Compressor at 0x6E are distinct addresses.
        /// </summary>
        [System.ComponentModel.Description("Seizure"                        )] Seizure                   = 0x68,

        [System.ComponentModel.Description("Chestrise Stomach Breathing"    )] ChestriseStomachBreathing      = 0x69,
        [System.ComponentModel.Description("Chestrise Subcostal Retraction" )] ChestriseSubcostalRetraction   = 0x6A,
        [System.ComponentModel.Description("Chestrise Both"                 )] ChestriseBoth                  = 0x6B,
        [System.ComponentModel.Description("Chestrise Left"                 )] ChestriseLeft                  = 0x6B,
        [System.ComponentModel.Description("Chestrise Right"                )] ChestriseRight                 = 0x6C,

        [System.ComponentModel.Description("Cyanosis"                       )] Cyanosis                  = 0x6D,
        [System.ComponentModel.Description("Compressor"                     )] Compressor                = 0x6E,

        [System.ComponentModel.Description("Lung Restriction Both"          )] LungRestrictionCombined   = 0x6F,
        [System.ComponentModel.Description("Lung Restriction Left"          )] LungRestrictionLeft       = 0x6F,
        [System.ComponentModel.Description("Lung Restriction Right"         )] LungRestrictionRight      = 0x70,

        /// <summary>
        /// Audio module n has value 0x70 + n, e.g. AudioModule1 is 0x71 and AudioModule15 is 0x7F,
        /// so the module number is the value minus 0x70.
        /// </summary>
        [System.ComponentModel.Description("Audio Module 1"                 )] AudioModule1    = 0x71,
        [System.ComponentModel.Description("Audio Module 2"                 )] AudioModule2    = 0x72,
        [System.ComponentModel.Description("Audio Module 3"                 )] AudioModule3    = 0x73,
        [System.ComponentModel.Description("Audio Module 4"                 )] AudioModule4    = 0x74,
        [System.ComponentModel.Description("Audio Module 5"                 )] AudioModule5    = 0x75,
        [System.ComponentModel.Description("Audio Module 6"                 )] AudioModule6    = 0x76,
        [System.ComponentModel.Description("Audio Module 7"                 )] AudioModule7    = 0x77,
        [System.ComponentModel.Description("Audio Module 8"                 )] AudioModule8    = 0x78,
        [System.ComponentModel.Description("Audio Module 9"                 )] AudioModule9    = 0x79,
        [System.ComponentModel.Description("Audio Module 10"                )] AudioModule10   = 0x7A,
        [System.ComponentModel.Description("Audio Module 11"                )] AudioModule11   = 0x7B,
        [System.ComponentModel.Description("Audio Module 12"                )] AudioModule12   = 0x7C,
        [System.ComponentModel.Description("Audio Module 13"                )] AudioModule13   = 0x7D,
        [System.ComponentModel.Description("Audio Module 14"                )] AudioModule14   = 0x7E,
        [System.ComponentModel.Description("Audio Module 15"                )] AudioModule15   = 0x7F,

        /// <summary>
        /// MainApplication at 0x80 is the only member with the top bit set; every other member is
        /// at most 0x7F.
        /// </summary>
        [System.ComponentModel.Description("Main Application"               )] MainApplication  = 0x80

        // ReSharper restore BadControlBracesIndent
    }
}
