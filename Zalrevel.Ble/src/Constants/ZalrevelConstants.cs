/*
 * Defines the Zalrevel service UUID, two internal authentication keys and a map from short
 * device-type ids to ZalrevelDeviceType. The id map is one-way and sparse: ids such as 10, 11, 30
 * and 66 to 99 have no entry. For those ids TryGetValue returns false and the indexer throws
 * KeyNotFoundException. Each listed type appears under a single id, so a reverse lookup needs a
 * search over the values. The service UUID depends on BluetoothSigConstants being initialised,
 * which the runtime does on first access to that class.
 */
using System;
using System.Collections.Generic;
using Zalrevel.Ble.Constants.Enums;

namespace Zalrevel.Ble.Constants
{
    public static class ZalrevelConstants
    {
        /// <summary>
        /// Has the same shape as the SIG suffix: it starts with a hyphen and holds four groups.
        /// Putting an eight-hex-digit prefix in front of it therefore gives a parseable GUID.
        /// </summary>
        public const string ZalrevelGuidExtension = "-D746-4092-84E7-DAD34863FE4A";
        /// <summary>
        /// Four hex digits holding the 16-bit short UUID. It must stay exactly four characters or
        /// the GUID built below will not parse.
        /// </summary>
        public const string Zalrevel16BitUuid = "FCD0";

        /// <summary>
        /// Worked through, "0000" + "FCD0" + "-0000-1000-8000-00805F9B34FB" gives
        /// 0000FCD0-0000-1000-8000-00805F9B34FB. That is the short UUID placed inside the SIG base
        /// UUID.
        /// </summary>
        public static readonly Guid ZalrevelServiceUuidBasedOn16BitShortUuid = new Guid("0000" + Zalrevel16BitUuid + BluetoothSigConstants.StandardGuidExtension);

        /// <summary>
        /// Twenty bytes long. The two keys have different lengths, so code that handles them must
        /// not assume a common size.
        /// </summary>
        internal static readonly byte[] AuthenticationKey = new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        
        /// <summary>
        /// Eighteen bytes long, two fewer than AuthenticationKey.
        /// </summary>
        internal static readonly byte[] CprMeterAuthenticationKey = new byte[]
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        // Setup a list of all devices with ID's
        public static readonly Dictionary<short, ZalrevelDeviceType> ZalrevelBleDeviceTypeIdMap = new()
        {
            { 1, ZalrevelDeviceType.CprMeter2 },
            { 2, ZalrevelDeviceType.LittleAnneMk1 },
            { 3, ZalrevelDeviceType.ShockLink },
            { 4, ZalrevelDeviceType.PrematureAnne },
            { 5, ZalrevelDeviceType.CprCard3 },
            { 6, ZalrevelDeviceType.Newborn },
            { 7, ZalrevelDeviceType.ResusciJunior },
            { 8, ZalrevelDeviceType.ResusciAnneMk2 },
            { 9, ZalrevelDeviceType.ResusciBabyMk2 },
            { 12, ZalrevelDeviceType.SimPad },
            { 13, ZalrevelDeviceType.SimPadLinkBox },
            { 14, ZalrevelDeviceType.CanCpuModule },
            { 15, ZalrevelDeviceType.LittleJuniorMk1 },
            { 16, ZalrevelDeviceType.NeoBeat },
            { 17, ZalrevelDeviceType.SimulatorMom },
            { 18, ZalrevelDeviceType.SimulatorJunior },
            { 19, ZalrevelDeviceType.CanSimNewB },
            { 20, ZalrevelDeviceType.ResusciAnneSimulator },
            { 21, ZalrevelDeviceType.AlsSimulator },
            { 22, ZalrevelDeviceType.SimManAls },
            { 23, ZalrevelDeviceType.ResusciAnneAdvancedSkillTrainer },
            { 24, ZalrevelDeviceType.MegaCodeKellyAdultMale },
            { 25, ZalrevelDeviceType.MegaCodeKellyBasic },
            { 26, ZalrevelDeviceType.MegaCodeKellyChild },
            { 27, ZalrevelDeviceType.MegaCodeKellyAdultFemale },
            { 28, ZalrevelDeviceType.NursingKid },
            { 29, ZalrevelDeviceType.MegaCodeKellyInfant },
            { 31, ZalrevelDeviceType.NursingAnneSimulator },
            { 32, ZalrevelDeviceType.LittleBabyMk2 },
            { 33, ZalrevelDeviceType.LittleAnneMk2 },
            { 34, ZalrevelDeviceType.LittleJuniorMk2 },
            { 35, ZalrevelDeviceType.SoundsTrainer },
            { 36, ZalrevelDeviceType.BpTrainer },
            { 37, ZalrevelDeviceType.EcgTrainer },
            { 38, ZalrevelDeviceType.SimMan3G },
            { 39, ZalrevelDeviceType.SimMan3GTrauma },
            { 40, ZalrevelDeviceType.SimMan3GMystic },
            { 41, ZalrevelDeviceType.SimMan3GEssential },
            { 42, ZalrevelDeviceType.SimMan3GEssentialBleeding },
            { 43, ZalrevelDeviceType.GeriatricNursing },
            { 48, ZalrevelDeviceType.SimulatedInstrumentHub },
            { 49, ZalrevelDeviceType.SimulatedStethoscope },
            { 50, ZalrevelDeviceType.SimulatedDfibPads },
            { 51, ZalrevelDeviceType.AedCoolBox },
            { 57, ZalrevelDeviceType.LivebornGuidanceMonitor },
            { 64, ZalrevelDeviceType.ZalrevelSuctionUnitUpgrade },
            { 65, ZalrevelDeviceType.AedTrainerNg },
            { 100, ZalrevelDeviceType.SimBabyTetherless },
            { 101, ZalrevelDeviceType.SimNewBTetherless },
        };
    }
}
