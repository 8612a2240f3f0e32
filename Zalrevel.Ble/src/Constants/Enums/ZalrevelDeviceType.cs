/*
 * Named device types with display texts held in Description attributes, which matter only where
 * code reads them by reflection. Values run contiguously from 0 (Unknown, also the default) to 64
 * with no gaps. Each number is set explicitly, so reordering lines changes nothing, but renaming a
 * member changes its ToString text.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    /// <summary>
    /// What zalrevel device type are we running on (not necessarily an exhaustive list)
    /// </summary>
    public enum ZalrevelDeviceType
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("Advanced SkillTrainer")]
        AdvancedSkillTrainer = 1,

        [Description("AED CoolBox")]
        AedCoolBox = 2,

        [Description("ALS Simulator")]
        AlsSimulator = 3,

        [Description("BP Trainer")]
        BpTrainer = 4,

        [Description("CAN CPU module")]
        CanCpuModule = 5,

        [Description("Can P77")]
        CanP77 = 6,

        [Description("Can SimBaby")]
        CanSimBaby = 7,

        [Description("Can SimNewB")]
        CanSimNewB = 8,

        [Description("CPRcard 3")]
        CprCard3 = 9,

        [Description("CPRmeter 2")]
        CprMeter2 = 10,

        [Description("ECG Trainer")]
        EcgTrainer = 11,

        [Description("Geriatric Nursing")]
        GeriatricNursing = 12,

        /// <summary>
        /// Display text omits the Upgrade part of the member name.
        /// </summary>
        [Description("Zalrevel Suction Unit")]
        ZalrevelSuctionUnitUpgrade = 13,

        /// <summary>
        /// Display text puts the member name's two words in reverse order.
        /// </summary>
        [Description("Infant Legacy")]
        LegacyInfant = 14,

        [Description("Little Anne Mk1")]
        LittleAnneMk1 = 15,

        [Description("Little Anne Mk2")]
        LittleAnneMk2 = 16,

        [Description("Little Anne QCPR Plugin")]
        LittleAnneQcprPlugin = 17,

        [Description("Little Baby Mk2")]
        LittleBabyMk2 = 18,

        [Description("Little Junior Mk1")]
        LittleJuniorMk1 = 19,

        [Description("Little Junior Mk2")]
        LittleJuniorMk2 = 20,

        [Description("Liveborn Guidance Monitor")]
        LivebornGuidanceMonitor = 21,

        /// <summary>
        /// Display text does not match the member name, as is also the case for
        /// MegaCodeKellyAdultMale and MegaCodeKellyInfant, so a search by one will not find the
        /// other.
        /// </summary>
        [Description("Nursing Anne")]
        MegaCodeKellyAdultFemale = 22,

        [Description("Megacode Kelly Advanced")]
        MegaCodeKellyAdultMale = 23,

        [Description("Megacode Kelly Basic")]
        MegaCodeKellyBasic = 24,

        [Description("Megacode Kelly Kid")]
        MegaCodeKellyChild = 25,

        [Description("Nursing Baby")]
        MegaCodeKellyInfant = 26,

        [Description("NeoBeat")]
        NeoBeat = 27,

        [Description("Newborn")]
        Newborn = 28,

        [Description("Nursing Anne Simulator")]
        NursingAnneSimulator = 29,

        [Description("Nursing Kid")]
        NursingKid = 30,

        [Description("Premature Anne")]
        PrematureAnne = 31,

        [Description("Resusci Anne Advanced Skill Trainer")]
        ResusciAnneAdvancedSkillTrainer = 32,

        [Description("Resusci Anne Mk2")]
        ResusciAnneMk2 = 33,

        [Description("Resusci Anne +")]
        ResusciAnnePlus = 34,

        [Description("Resusci Anne + CPR D")]
        ResusciAnnePlusCprD = 35,

        [Description("Resusci Anne Simulator")]
        ResusciAnneSimulator = 36,

        [Description("Resusci Baby Mk1")]
        ResusciBabyMk1 = 37,

        [Description("Resusci Baby Mk2")]
        ResusciBabyMk2 = 38,

        [Description("Resusci Junior")]
        ResusciJunior = 39,

        [Description("Resusci Junior QCPR Plugin")]
        ResusciJuniorQcprPlugin = 40,

        /// <summary>
        /// This is value 41. AedDeviceType has its own ShockLink at 2, and the two are not
        /// interchangeable.
        /// </summary>
        [Description("ShockLink")]
        ShockLink = 41,

        /// <summary>
        /// Display text drops Tetherless. CanSimBaby at 7 uses similar wording but is a separate
        /// value.
        /// </summary>
        [Description("SimBaby")]
        SimBabyTetherless = 42,

        [Description("SimMan 3G")]
        SimMan3G = 43,

        [Description("SimMan 3G Essential")]
        SimMan3GEssential = 44,

        [Description("SimMan 3G Essential Bleeding")]
        SimMan3GEssentialBleeding = 45,

        [Description("SimMan 3G Mystic")]
        SimMan3GMystic = 46,

        [Description("SimMan 3G Trauma")]
        SimMan3GTrauma = 47,

        [Description("SimMan ALS")]
        SimManAls = 48,

        [Description("SimNewB Advanced")]
        SimNewBAdvanced = 49,

        /// <summary>
        /// Display text drops Tetherless, as for SimBabyTetherless at 42.
        /// </summary>
        [Description("SimNewB")]
        SimNewBTetherless = 50,

        [Description("SimPad")]
        SimPad = 51,

        /// <summary>
        /// Display text drops the SimPad prefix of the member name.
        /// </summary>
        [Description("LinkBox")]
        SimPadLinkBox = 52,

        [Description("Simulated Defib Pads")]
        SimulatedDfibPads = 53,

        [Description("Simulated Instrument Hub")]
        SimulatedInstrumentHub = 54,

        [Description("Simulated Stethoscope")]
        SimulatedStethoscope = 55,

        /// <summary>
        /// Display text shortens the Simulator prefix, as SimulatorMom's does.
        /// </summary>
        [Description("SimJunior")]
        SimulatorJunior = 56,

        [Description("SimMom")]
        SimulatorMom = 57,

        [Description("SoundsTrainer")]
        SoundsTrainer = 58,

        [Description("AED Trainer NG")]
        AedTrainerNg = 59,

        /// <summary>
        /// Members 60 to 64 abbreviate the name as Gui, while their display texts spell it out in
        /// full.
        /// </summary>
        [Description("SkillGuide")]
        SkillGui = 60,

        [Description("SkillGuide Adult")]
        SkillGuiAdult = 61,

        [Description("SkillGuide Child")]
        SkillGuiChild = 62,

        [Description("SkillGuide Baby")]
        SkillGuiBaby = 63,

        /// <summary>
        /// Highest defined value; a cast of 65 or more gives an undefined member that prints as a
        /// number.
        /// </summary>
        [Description("SkillGuide Pad")]
        SkillGuiPad = 64
    }
}
