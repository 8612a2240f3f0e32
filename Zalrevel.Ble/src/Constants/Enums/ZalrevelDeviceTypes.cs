/*
 * Sorts device types into product-family sets and age sets; the three age sets share no member.
 * Every Little and Resusci family member sits in exactly one age set, so a type can be matched on
 * family and age at once. For example, LittleBabyMk2 is in LittleFamily and BabyAge. Sets are
 * HashSets so membership checks cost constant time.
 */
using System.Collections.Generic;

namespace Zalrevel.Ble.Constants.Enums
{
    public static class ZalrevelDeviceTypes
    {
        /// <summary>
        /// LittleAnneQcprPlugin is grouped with the hardware generations, and neither it nor
        /// ResusciJuniorQcprPlugin has an id in ZalrevelBleDeviceTypeIdMap, so a lookup by id in
        /// that map never yields them.
        /// </summary>
        public static readonly HashSet<ZalrevelDeviceType> LittleFamily = new()
        {
            ZalrevelDeviceType.LittleAnneMk1,
            ZalrevelDeviceType.LittleAnneMk2,
            ZalrevelDeviceType.LittleBabyMk2,
            ZalrevelDeviceType.LittleJuniorMk1,
            ZalrevelDeviceType.LittleJuniorMk2,

            ZalrevelDeviceType.LittleAnneQcprPlugin
        };

        /// <summary>
        /// CprMeter2 is the only member and it belongs to no age set, so an age check on it finds
        /// nothing.
        /// </summary>
        public static readonly HashSet<ZalrevelDeviceType> CprMeterFamily = new()
        {
            ZalrevelDeviceType.CprMeter2,
        };

        public static readonly HashSet<ZalrevelDeviceType> ResusciFamily = new()
        {
            ZalrevelDeviceType.ResusciJunior,
            ZalrevelDeviceType.ResusciAnneMk2,
            ZalrevelDeviceType.ResusciAnnePlus,
            ZalrevelDeviceType.ResusciAnneSimulator,
            ZalrevelDeviceType.ResusciBabyMk1,
            ZalrevelDeviceType.ResusciBabyMk2,

            ZalrevelDeviceType.ResusciJuniorQcprPlugin,
            ZalrevelDeviceType.ResusciAnneAdvancedSkillTrainer,
            ZalrevelDeviceType.ResusciAnnePlusCprD,
        };

        /// <summary>
        /// PrematureAnne and NursingAnneSimulator are in no family set, so family and age are
        /// independent tests. ResusciBabyMk1 has no entry in the id map.
        /// </summary>
        public static readonly HashSet<ZalrevelDeviceType> BabyAge = new()
        {
            ZalrevelDeviceType.PrematureAnne,
            ZalrevelDeviceType.NursingAnneSimulator,
            ZalrevelDeviceType.LittleBabyMk2,
            ZalrevelDeviceType.ResusciBabyMk1,
            ZalrevelDeviceType.ResusciBabyMk2,
        };

        public static readonly HashSet<ZalrevelDeviceType> JuniorAge = new()
        {
            ZalrevelDeviceType.ResusciJunior,
            ZalrevelDeviceType.ResusciJuniorQcprPlugin,
            ZalrevelDeviceType.LittleJuniorMk1,
            ZalrevelDeviceType.LittleJuniorMk2,
        };

        /// <summary>
        /// Four of these types are adult versions from LittleFamily and ResusciFamily; the rest of
        /// those families are in BabyAge or JuniorAge.
        /// </summary>
        public static readonly HashSet<ZalrevelDeviceType> AdultAge = new()
        {
            ZalrevelDeviceType.LittleAnneMk1,
            ZalrevelDeviceType.LittleAnneMk2,
            ZalrevelDeviceType.LittleAnneQcprPlugin,
            ZalrevelDeviceType.ResusciAnneMk2,
            ZalrevelDeviceType.ResusciAnnePlus,
            ZalrevelDeviceType.ResusciAnneSimulator,
            ZalrevelDeviceType.ResusciAnneAdvancedSkillTrainer,
            ZalrevelDeviceType.ResusciAnnePlusCprD,
        };
    }
}
