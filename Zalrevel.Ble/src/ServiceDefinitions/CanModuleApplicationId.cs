/*
 * Byte-backed module application identifiers, with display texts in Description attributes. Values
 * are set explicitly and run contiguously from 0 to 47, so any byte from 48 to 255 casts to an
 * unnamed value.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Backed by byte, so every defined value must stay within 0 to 255.
    /// </summary>
    public enum CanModuleApplicationId : byte
    {
        /// <summary>
        /// Zero and the default, so an unset byte reads as Unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,

        /// <summary>
        /// Pulse (1) and PulseL4 (44) are separate identifiers. The same holds for Audio and
        /// AudioAux, Eye and EyeGeared, and the other suffixed variants.
        /// </summary>
        [Description("Pulse")]
        Pulse = 1,

        [Description("Audio")]
        Audio = 2,

        [Description("Bp Cuff Pressure")]
        BpCuffPressure = 3,

        [Description("Aed Link")]
        AedLink = 4,

        [Description("Ecg Link")]
        EcgLink = 5,

        [Description("Ecg Leads")]
        EcgLeads = 6,

        [Description("Bladder")]
        Bladder = 7,

        [Description("Cpr")]
        Cpr = 8,

        [Description("Lung Restriction")]
        LungRestriction = 9,

        [Description("Chest Rise Piezo Valve")]
        ChestRisePiezoValve = 10,

        [Description("Chest Rise Motor")]
        ChestRiseMotor = 11,

        [Description("Sim Baby Bladders")]
        SimBabyBladders = 12,

        [Description("Cyanosis")]
        Cyanosis = 13,

        [Description("Capillary Refill")]
        CapillaryRefill = 14,

        [Description("Movement")]
        Movement = 15,

        [Description("Xiphoid")]
        Xiphoid = 16,

        [Description("Pressure")]
        Pressure = 17,

        [Description("Head Tilt Jaw Thrust")]
        HeadTiltJawThrust = 18,

        [Description("Compressor")]
        Compressor = 19,

        [Description("Power")]
        Power = 20,

        /// <summary>
        /// RestrictionCompliance3G at 36 is a different value, not a mode of this one.
        /// </summary>
        [Description("Restriction Compliance")]
        RestrictionCompliance = 21,

        [Description("Eye")]
        Eye = 22,

        [Description("Cpr Ra Interface")]
        CprRaInterface = 23,

        [Description("Airway Pressure")]
        AirwayPressure = 24,

        [Description("Stomach Distension")]
        StomachDistension = 25,

        [Description("Movement Head")]
        MovementHead = 26,

        [Description("Compressor Outlet")]
        CompressorOutlet = 27,

        [Description("Resusci Power")]
        ResusciPower = 28,

        [Description("String Pot Cpr")]
        StringPotCpr = 29,

        [Description("Chest Rise X Valve")]
        ChestRiseXValve = 30,

        [Description("Chest Rise Low Pro")]
        ChestRiseLowPro = 31,

        [Description("Chest Rise Pump")]
        ChestRisePump = 32,

        [Description("Eye Geared")]
        EyeGeared = 33,

        [Description("Ventilation Diff Pressure")]
        VentilationDiffPressure = 34,

        [Description("Head Tilt Analog Jaw Thrust")]
        HeadTiltAnalogJawThrust = 35,

        [Description("Restriction Compliance 3G")]
        RestrictionCompliance3G = 36,

        /// <summary>
        /// Unlike its neighbours, this display text keeps the member name without spaces.
        /// </summary>
        [Description("VentilationBidirectional")]
        VentilationBidirectional = 37,

        [Description("Cpr Opto Quad Encoder")]
        CprOptoQuadEncoder = 38,

        [Description("Audio Aux")]
        AudioAux = 39,

        [Description("Audio Aux 6Ch")]
        AudioAux6Ch = 40,

        [Description("Retraction Servo")]
        RetractionServo = 41,

        [Description("Ecg Load Box")]
        EcgLoadBox = 42,

        /// <summary>
        /// Distinct from ChestRisePump at 32; the 2 suffix is part of the name only.
        /// </summary>
        [Description("Chest Rise Pump 2")]
        ChestRisePump2 = 43,

        [Description("Pulse L4")]
        PulseL4 = 44,

        [Description("Cpr Ra Interface L4")]
        CprRaInterfaceL4 = 45,

        /// <summary>
        /// Display text splits the digit from the name.
        /// </summary>
        [Description("Spo 2")]
        Spo2 = 46,

        /// <summary>
        /// Highest defined identifier, 47.
        /// </summary>
        [Description("Nibp Korotkoff")]
        NibpKorotkoff = 47
    }
}
