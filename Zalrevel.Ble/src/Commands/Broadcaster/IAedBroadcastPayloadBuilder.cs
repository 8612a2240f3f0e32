/*
 * Defines a fluent builder for an AED broadcast payload. Every With method returns the builder, so
 * the target, the central id and the commands can be chained. Build ends the chain and returns a
 * Guid, a 16-byte value. The nested enums give 16-bit central, short-peripheral and command ids,
 * 8-bit client types and 32-bit command parameters.
 */
using System;

namespace Zalrevel.Ble.Commands.Broadcaster;

#pragma warning disable 1591
public interface IAedBroadcastPayloadBuilder
{
    /// <summary>
    /// Zero means none, and 0xFFFF, the largest ushort, is the universal id. WithCentralId takes a
    /// raw ushort rather than this enum.
    /// </summary>
    public enum EAedCentralId : ushort
    {
        None = 0x0,
        Universal = 0xFFFF,
    }

    /// <summary>
    /// Apart from none, the only standard short id is the all-ones value, which addresses all
    /// paired trainer devices.
    /// </summary>
    public enum EStandardShortPeripheralIds : ushort
    {
        None = 0x0,
        AllPairedAedTrainerDevices = 0xFFFF,
    }

    /// <summary>
    /// Command ids run from 1 to 0xE with no gaps, and 0 means none. Several ids have their own
    /// With method, while WithCommand and WithRawCommand accept any id.
    /// </summary>
    public enum EAedCommandIds : ushort
    {
        None = 0x0,
        PairOrUnpair = 0x1,
        SyncSessionTime = 0x2,
        SetAudioVolume = 0x3,
        SelectScenario = 0x4,
        SelectOperationalMode = 0x5,
        SelectAudioLanguage = 0x6,
        SetPatientAge = 0x7,
        SetMetronomeDuringCpr = 0x8,
        SetConfiguredState = 0x9,
        SetPadsOverride = 0xA,
        SetCprPauseDuration = 0xB,
        SetDeviceName = 0xC,
        SessionControl = 0xD,
        SetBatteryType = 0xE,
    }

    /// <summary>
    /// Members share values across groups, so Pair, SemiAutomatic,
    /// AudioLanguageEnglishUnitedStates, AgeChild, MetronomeDuringCprOn and others all equal 1. A
    /// value only has meaning together with the command id it travels with. Because of these
    /// duplicates, turning a number back into a name, for example with ToString, may give a member
    /// from another group.
    /// </summary>
    public enum EAedCommandParameters : uint
    {
        None = 0x0,

        // pairing
        Pair = 0x1,
        Unpair = 0x2,

        // operational modes
        SemiAutomatic = 0x1,
        FullyAutomatic = 0x2,

        // audio languages
        AudioLanguageNorwegianBokmal = 0x0,
        AudioLanguageEnglishUnitedStates = 0x1,
        AudioLanguageSwedish = 0x2,
        AudioLanguageNetherlands = 0x4,
        AudioLanguageJapanese = 0x5,
        AudioLanguageFrench = 0x7,
        AudioLanguageFinnish = 0x8,
        AudioLanguageItalian = 0x9,
        AudioLanguageGerman = 0xA,
        AudioLanguageDanish = 0xB,
        AudioLanguagePortuguesePortugal = 0x13,
        AudioLanguageKorean = 0x1B,
        AudioLanguageSpanish = 0x1D,
        AudioLanguagePolish = 0x2B,
        AudioLanguageChineseSimplified = 0x2C,
        AudioLanguagePortugueseBrazil = 0x30,
        /// <summary>
        /// Language codes are sparse, with no member for 0x3 or 0x6, and the test value sits at
        /// 0xff. Norwegian Bokmal shares the value 0 with None.
        /// </summary>
        AudioLanguageTest = 0xff,

        // patient ages
        AgeAdult = 0x0,
        AgeChild = 0x1,

        // metronome during CPR states
        MetronomeDuringCprOff = 0x0,
        MetronomeDuringCprOn = 0x1,

        // configured states
        ConfiguredStateNotConfigured = 0x0,
        ConfiguredStateConfigured = 0x1,

        // overrides states
        PadsNotOverriden = 0x0,
        PadsOverridenAsPadsOn = 0x1,
        PadsOverridenAsPadsOff = 0x2,

        // cpr pause
        CprPauseDuration2Minutes = 0x2,
        CprPauseDuration3Minutes = 0x3,

        //session control
        SessionControlScenarioPause = 0x0,
        SessionControlScenarioResume = 0x1,
        SessionControlScenarioEnd = 0x2,
        SessionControlScenarioPrepareNew = 0x3,

        // battery type
        BatteryTypeAlkaline = 0x0,
        BatteryTypeNiMh = 0x1,
    }

    public enum EClientTypes : byte
    {
        None = 0x0,
        AedRemoteApp = 0x1,
    }

    IAedBroadcastPayloadBuilder WithBroadcastToAllPairedPeripherals();
    IAedBroadcastPayloadBuilder WithBroadcastToAllUnpairedPeripherals();
    IAedBroadcastPayloadBuilder WithPeripheral(string aedPeripheralSerialNumber);
    IAedBroadcastPayloadBuilder WithShortPeripheralId(EStandardShortPeripheralIds standardShortPeripheralId);
    IAedBroadcastPayloadBuilder WithCentralId(ushort aedCentralId);
    /// <summary>
    /// These three take plain uint values rather than enum parameters, so their type does not limit
    /// their range.
    /// </summary>
    IAedBroadcastPayloadBuilder WithScenario(uint scenarioIndex);
    IAedBroadcastPayloadBuilder WithAudioVolume(uint audioVolume);
    IAedBroadcastPayloadBuilder WithSyncSessionTime(uint syncSessionTimeInSeconds);
    IAedBroadcastPayloadBuilder WithAudioLanguage(EAedCommandParameters audioLanguage);
    IAedBroadcastPayloadBuilder WithOperationalMode(EAedCommandParameters operationalMode);
    /// <summary>
    /// The two WithCommand overloads take either a raw uint or an enum parameter. WithRawCommand
    /// has the same signature as the uint overload.
    /// </summary>
    IAedBroadcastPayloadBuilder WithCommand(EAedCommandIds commandId, uint commandParameterValue);
    IAedBroadcastPayloadBuilder WithCommand(EAedCommandIds commandId, EAedCommandParameters commandParameterValue);
    IAedBroadcastPayloadBuilder WithRawCommand(EAedCommandIds commandId, uint commandParameterValue);
    IAedBroadcastPayloadBuilder WithPairCommand();
    IAedBroadcastPayloadBuilder WithUnpairCommand();
    IAedBroadcastPayloadBuilder WithPatientAge(EAedCommandParameters patientAge);
    IAedBroadcastPayloadBuilder WithMetronomeDuringCpr(EAedCommandParameters metronomeDuringCpr);
    IAedBroadcastPayloadBuilder WithDeviceRenamedTo(uint newDeviceName);
    IAedBroadcastPayloadBuilder WithConfiguredState(EAedCommandParameters configuredState);
    IAedBroadcastPayloadBuilder WithPadsOverride(EAedCommandParameters padsOverride);
    IAedBroadcastPayloadBuilder WithCprPauseDuration(EAedCommandParameters cprPauseDuration);
    IAedBroadcastPayloadBuilder WithSessionControl(EAedCommandParameters sessionControl);
    IAedBroadcastPayloadBuilder WithBatteryType(EAedCommandParameters batteryType);

    /// <summary>
    /// This is the terminal call: it returns a Guid rather than the builder.
    /// </summary>
    Guid Build();
}
#pragma warning restore 1591
