/*
 * Builds a 128-bit Guid that encodes one command, its parameter and its target ids for AED
 * peripherals. The builder is immutable: every With... method copies the private Options struct
 * into a new builder, changes a field and returns that copy, so earlier builders in a chain stay
 * unchanged and reusable. Targets (central id, peripheral id) are set through their own methods,
 * and WithCommand accepts one command per chain after validating its parameter against the command
 * and, for renames, against the targets already set. Build checks that client type, central id and
 * peripheral id are nonzero, then BuildImpl concatenates fixed hex text and the fields into 32 hex
 * digits and parses them as a Guid.
 */
using System;
using System.Text;
using Zalrevel.Ble.Helpers;
using Zalrevel.Helpers;

namespace Zalrevel.Ble.Commands.Broadcaster
{
    public sealed class AedBroadcastPayloadBuilder : IAedBroadcastPayloadBuilder
    {
        /// <summary>
        /// Inclusive bounds checked by ValidateCommandParameters for SetAudioVolume; for example
        /// 100 passes and 101 is refused.
        /// </summary>
        private const int AudioVolumeMin = 0;
        private const int AudioVolumeMax = 100;
        
        /// <summary>
        /// Holds every field that ends up in the Guid. Because it is a struct, assigning it to
        /// another builder copies it, which is what keeps each builder unaffected by later calls.
        /// </summary>
        private struct Options
        {
            public IAedBroadcastPayloadBuilder.EClientTypes ClientType { get; set; }
            public ushort AedPeripheralId { get; set; }
            public ushort AedCentralId { get; set; }
            public IAedBroadcastPayloadBuilder.EAedCommandIds CommandId { get; set; }
            public uint CommandParameterValue { get; set; }
        }
        /// <summary>
        /// The only state; builders derived from this one each hold their own copy.
        /// </summary>
        private Options _options;

        /// <summary>
        /// Starts with client type AedRemoteApp and no command. The central and peripheral ids stay
        /// 0, so Build refuses until both are set, by WithCentralId and a peripheral method or by a
        /// broadcast helper.
        /// </summary>
        public AedBroadcastPayloadBuilder()
        {
            _options = new Options
            {
                ClientType = IAedBroadcastPayloadBuilder.EClientTypes.AedRemoteApp,
                AedPeripheralId = 0,
                CommandParameterValue = 0,
                CommandId = IAedBroadcastPayloadBuilder.EAedCommandIds.None,
            };
        }

        /// <summary>
        /// The struct arrives by value, so writes to the new builder's _options never reach the
        /// source builder.
        /// </summary>
        private AedBroadcastPayloadBuilder(Options otherOptions) => _options = otherOptions;

        /// <summary>
        /// Sets the central id to ushort.MaxValue (0xFFFF) and the peripheral id to the
        /// AllPairedAedTrainerDevices standard id; a builder set up this way fails validation for a
        /// later SetDeviceName command.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithBroadcastToAllUnpairedPeripherals() =>
            this.WithCentralId(ushort.MaxValue)
                .WithShortPeripheralId(IAedBroadcastPayloadBuilder.EStandardShortPeripheralIds.AllPairedAedTrainerDevices);

        public IAedBroadcastPayloadBuilder WithBroadcastToAllPairedPeripherals() => this.WithShortPeripheralId((ushort)IAedBroadcastPayloadBuilder.EStandardShortPeripheralIds.AllPairedAedTrainerDevices);

        /// <summary>
        /// An empty or whitespace serial falls back to the all-paired standard id. Otherwise the
        /// 16-bit CRC-CCITT of the serial becomes the short peripheral id, so a given serial always
        /// maps to the same id, while distinct serials can share one.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithPeripheral(string aedPeripheralSerialNumber)
        {
            if (string.IsNullOrWhiteSpace(aedPeripheralSerialNumber))
            {
                return this.WithShortPeripheralId((ushort)IAedBroadcastPayloadBuilder.EStandardShortPeripheralIds.AllPairedAedTrainerDevices);
            }

            // Encoding.ASCII replaces characters outside ASCII with '?', so serials that differ
            // only in such characters hash the same.
            var aedPeripheralSerialNumberBytes = Encoding.ASCII.GetBytes(aedPeripheralSerialNumber);
            var aedPeripheralSerialNumberCrcBytes = Crc16.CrcCcitt(aedPeripheralSerialNumberBytes);
            
            return this.WithShortPeripheralId(aedPeripheralSerialNumberCrcBytes);
        }

        public IAedBroadcastPayloadBuilder WithShortPeripheralId(IAedBroadcastPayloadBuilder.EStandardShortPeripheralIds standardShortPeripheralId) => this.WithShortPeripheralId((ushort)standardShortPeripheralId);

        /// <summary>
        /// Shared by the public enum overload, WithPeripheral and the broadcast helpers; only the
        /// peripheral field changes in the copy.
        /// </summary>
        private IAedBroadcastPayloadBuilder WithShortPeripheralId(ushort aedPeripheralId)
        {
            var builder = new AedBroadcastPayloadBuilder(_options);
            builder._options.AedPeripheralId = aedPeripheralId;
            return builder;
        }

        /// <summary>
        /// A value of 0 is refused later by Build, and ushort.MaxValue makes a SetDeviceName
        /// command fail validation.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithCentralId(ushort aedCentralId)
        {
            var builder = new AedBroadcastPayloadBuilder(_options);
            builder._options.AedCentralId = aedCentralId;
            return builder;
        }

        /// <summary>
        /// Each wrapper fixes the command id and forwards to WithCommand, so each shares its
        /// one-command rule and its validation.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithSyncSessionTime(uint syncSessionTimeInSeconds) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SyncSessionTime, syncSessionTimeInSeconds);
        public IAedBroadcastPayloadBuilder WithScenario(uint scenarioIndex) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SelectScenario, scenarioIndex);
        public IAedBroadcastPayloadBuilder WithAudioLanguage(IAedBroadcastPayloadBuilder.EAedCommandParameters audioLanguage) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SelectAudioLanguage, audioLanguage);
        public IAedBroadcastPayloadBuilder WithPatientAge(IAedBroadcastPayloadBuilder.EAedCommandParameters patientAge) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetPatientAge, patientAge);
        public IAedBroadcastPayloadBuilder WithMetronomeDuringCpr(IAedBroadcastPayloadBuilder.EAedCommandParameters metronomeDuringCpr) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetMetronomeDuringCpr, metronomeDuringCpr);
        /// <summary>
        /// The rename parameter is not written as plain hex;
        /// FormulateDeviceRenameCommandParameterString encodes it as decimal digit characters.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithDeviceRenamedTo(uint newDeviceName) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetDeviceName, newDeviceName);
        public IAedBroadcastPayloadBuilder WithConfiguredState(IAedBroadcastPayloadBuilder.EAedCommandParameters configuredState) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetConfiguredState, configuredState);
        public IAedBroadcastPayloadBuilder WithPadsOverride(IAedBroadcastPayloadBuilder.EAedCommandParameters padsOverride) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetPadsOverride, padsOverride);
        public IAedBroadcastPayloadBuilder WithCprPauseDuration(IAedBroadcastPayloadBuilder.EAedCommandParameters cprPauseDuration) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetCprPauseDuration, cprPauseDuration);
        public IAedBroadcastPayloadBuilder WithSessionControl(IAedBroadcastPayloadBuilder.EAedCommandParameters sessionControl) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SessionControl, sessionControl);
        public IAedBroadcastPayloadBuilder WithBatteryType(IAedBroadcastPayloadBuilder.EAedCommandParameters batteryType) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetBatteryType, batteryType);
        public IAedBroadcastPayloadBuilder WithOperationalMode(IAedBroadcastPayloadBuilder.EAedCommandParameters operationalMode) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SelectOperationalMode, operationalMode);
        public IAedBroadcastPayloadBuilder WithAudioVolume(uint audioVolume) => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.SetAudioVolume, audioVolume);

        /// <summary>
        /// Enum parameters are cast to their uint value and validated like raw numbers.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds commandId, IAedBroadcastPayloadBuilder.EAedCommandParameters commandParameterValue) => WithCommand(commandId, (uint)commandParameterValue);

        /// <summary>
        /// Validation sees only the targets set so far, and targets set after the command are not
        /// checked again, so set the ids before a SetDeviceName command.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds commandId, uint commandParameterValue)
        {
            // Any earlier command other than None makes this throw, even when it is the same
            // command again.
            if (_options.CommandId != IAedBroadcastPayloadBuilder.EAedCommandIds.None)
                throw new InvalidOperationException("Setting multiple commands in a single builder isn't supported");

            // Null or whitespace means the parameter is valid; any other text is the reason,
            // thrown as an ArgumentException naming commandParameterValue.
            var commandValidationErrorMessageOrNull = ValidateCommandParameters(commandId, commandParameterValue);
            if (!string.IsNullOrWhiteSpace(commandValidationErrorMessageOrNull))
                throw new ArgumentException(commandValidationErrorMessageOrNull, nameof(commandParameterValue));

            return WithRawCommand(commandId, commandParameterValue);
        }
        
        /// <summary>
        /// Same as WithCommand(...) but doesn't do any validation of the parameters whatsoever ...
        /// </summary>
        public IAedBroadcastPayloadBuilder WithRawCommand(IAedBroadcastPayloadBuilder.EAedCommandIds commandId, uint commandParameterValue)
        {
            // Overwrites any command already set, because only WithCommand checks for an earlier
            // one.
            var builder = new AedBroadcastPayloadBuilder(_options);
            builder._options.CommandId = commandId;
            builder._options.CommandParameterValue = commandParameterValue;
            return builder;
        }

        /// <summary>
        /// Pair and Unpair share one command id and differ only in the parameter.
        /// </summary>
        public IAedBroadcastPayloadBuilder WithPairCommand() => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.PairOrUnpair, IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair);
        public IAedBroadcastPayloadBuilder WithUnpairCommand() => WithCommand(IAedBroadcastPayloadBuilder.EAedCommandIds.PairOrUnpair, IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair);

        /// <summary>
        /// Refuses a zero client type, central id or peripheral id before encoding anything.
        /// </summary>
        public Guid Build()
        {
            if (_options.ClientType == IAedBroadcastPayloadBuilder.EClientTypes.None)
                throw new InvalidOperationException("Cannot build with ClientType set to 'None'");

            if (_options.AedCentralId == 0)
                throw new InvalidOperationException("Cannot build with CentralId set to 'None'");

            if (_options.AedPeripheralId == 0)
                throw new InvalidOperationException("Cannot build with PeripheralId set to 'None'");

            return BuildImpl();
        }

        /// <summary>
        /// Layout from left to right: 10 fixed hex characters, 8 for the parameter, 4 for the
        /// command id, 4 central, 4 peripheral and 2 for client type, 32 in total, which
        /// Guid.TryParse accepts in its plain undashed form. For example, central id 1 contributes
        /// "0001" and parameter 5 contributes "00000005".
        /// </summary>
        private Guid BuildImpl()
        {
            // The command id is narrowed to 16 bits and written as 4 uppercase hex digits.
            var commandIdHexString = ((ushort)(_options.CommandId)).ToString("X4"); //see https://www.codeproject.com/Articles/28056/Number-Formatting-in-C

            // The client type is narrowed to one byte, giving two hex digits.
            var rawClientTypeId = (byte)(_options.ClientType);
            var clientTypeHexString = rawClientTypeId.ToString("X2");

            var aedCentralIdHexString = _options.AedCentralId.ToString("X4");
            var aedPeripheralIdHexString = _options.AedPeripheralId.ToString("X4");

            // Chooses between the rename encoding and plain 8-digit hex according to the command
            // id.
            var commandParameterValueHexString = FormulateCommandParameterString(_options.CommandId, _options.CommandParameterValue);

            // The whole string is lowercased, including the uppercase output of the X formats.
            var fishyString = $"9c3c1ee208{commandParameterValueHexString}{commandIdHexString}{aedCentralIdHexString}{aedPeripheralIdHexString}{clientTypeHexString}".ToLowerInvariant();

            // Every field has a fixed width (X4 of a ushort is at most 4 digits, X8 of a uint at
            // most 8, the rename form always 8), so parsing fails only if those widths change.
            var isGuidParsable = Guid.TryParse(fishyString, out var guid);
            if (!isGuidParsable)
                throw new InvalidOperationException("Cannot build Guid with given setup - this is definitely a bug");
            
            return guid;
        }  
        
        /// <summary>
        /// Returns null when the parameter suits the command and an error message otherwise.
        /// Command ids with no case fall through to the unknown-command message, so a new command
        /// id needs a case here before WithCommand will take it.
        /// </summary>
        private string ValidateCommandParameters(IAedBroadcastPayloadBuilder.EAedCommandIds commandId, uint commandParameterValue)
        {
            switch (commandId)
            {
                // None is never accepted as a command to set.
                case IAedBroadcastPayloadBuilder.EAedCommandIds.None:
                    return $"No command specified (command-id={commandId})";

                // This case checks the targets already on the builder, not the parameter: a rename
                // is refused when either id holds the 0xFFFF broadcast value.
                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetDeviceName:
                    return _options.AedCentralId is not ushort.MaxValue && _options.AedPeripheralId is not ushort.MaxValue
                        ? null
                        : "The Rename-Command can only target a single specific AED device at a time - it cannot be broadcasted";
                
                case IAedBroadcastPayloadBuilder.EAedCommandIds.SelectScenario: 
                    return commandParameterValue > 0u
                        ? null
                        : "The Rename-Command can only target a single specific device at a time - it cannot be broadcasted";

                // Inclusive range check; for example 50 passes and 150 is refused.
                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetAudioVolume:
                    return commandParameterValue is >= AudioVolumeMin and <= AudioVolumeMax
                        ? null
                        : $"Audio-Volume value '{commandParameterValue}' is invalid - must be between [{AudioVolumeMin}, {AudioVolumeMax}]";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SyncSessionTime:
                    return commandParameterValue >= 0u
                        ? null
                        : $"Sync-Session-Time value '{commandParameterValue}' is invalid - value cannot be less than zero";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.PairOrUnpair:
                    // The uint is cast to the parameter enum without a range check, so any number
                    // can be compared, and values the enum does not name simply fail the pattern.
                    var commandParameterPairOrUnpair = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return commandParameterPairOrUnpair is IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        ? null
                        : $"Expected value to be either 'Pair' or 'Unpair' but it's instead set to '{commandParameterValue}'";

                // This and the later enum-valued cases work the same way: the cast value must
                // equal one of the listed members.
                case IAedBroadcastPayloadBuilder.EAedCommandIds.SelectAudioLanguage:
                    var audioLanguage = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return audioLanguage is IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageTest
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageFrench
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageGerman
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageDanish
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageKorean
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguagePolish
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageFinnish
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageItalian
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageSpanish
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageJapanese
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageNetherlands
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguagePortugueseBrazil
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguageChineseSimplified
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.AudioLanguagePortuguesePortugal
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        ? null
                        : $"Invalid Audio-Language '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetPatientAge:
                    var patientAge = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return patientAge is IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        ? null
                        : $"Invalid Patient-Age '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetMetronomeDuringCpr:
                    var metronomeDuringCprOn = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return metronomeDuringCprOn is IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        ? null
                        : $"Invalid Metronome-During-CPR value '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetConfiguredState:
                    var newConfiguredState = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return newConfiguredState is IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        ? null
                        : $"Invalid Configured-State '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetPadsOverride:
                    var padsOverride = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return padsOverride is IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        ? null
                        : $"Invalid Pads-Override value '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetCprPauseDuration:
                    var cprPauseDuration = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return cprPauseDuration is IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.CprPauseDuration3Minutes
                        ? null
                        : $"Invalid CPR-Pause-Duration '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SessionControl:
                    var sessionControl = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return sessionControl is IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.CprPauseDuration3Minutes
                        ? null
                        : $"Invalid Session-Control value '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SetBatteryType:
                    var batteryType = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return batteryType is IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.None
                        ? null
                        : $"Invalid Battery-Type '{commandParameterValue}'";

                case IAedBroadcastPayloadBuilder.EAedCommandIds.SelectOperationalMode:
                    var operationalMode = (IAedBroadcastPayloadBuilder.EAedCommandParameters)commandParameterValue;
                    return operationalMode is IAedBroadcastPayloadBuilder.EAedCommandParameters.Pair
                        or IAedBroadcastPayloadBuilder.EAedCommandParameters.Unpair
                        ? null
                        : $"Invalid Operational-Mode '{commandParameterValue}'";
            }

            // Reached for any command id without a case, including numbers cast to the enum that
            // it does not name.
            return $"Unknown command '{commandId}'";
        }

        /// <summary>
        /// Lists each field with its hex form and the resulting Guid. It calls BuildImpl directly,
        /// so it prints a Guid even when Build would refuse because an id is 0.
        /// </summary>
        public override string ToString()
        {
            var commandIdHexString = ((ushort)(_options.CommandId)).ToString("X4"); //see https://www.codeproject.com/Articles/28056/Number-Formatting-in-C

            var rawClientTypeId = (byte)(_options.ClientType);
            var clientTypeHexString = rawClientTypeId.ToString("X2");

            var aedCentralIdHexString = _options.AedCentralId.ToString("X4");
            var aedPeripheralIdHexString = _options.AedPeripheralId.ToString("X4");

            var commandParameterValueHexString = FormulateCommandParameterString(_options.CommandId, _options.CommandParameterValue);

            return $"CommandId={_options.CommandId} ({commandIdHexString})\n" +
                   $"ClientType={_options.ClientType} ({clientTypeHexString})\n" +
                   $"AEDCentralIdHexString={aedCentralIdHexString}" + 
                   $"\nAEDPeripheralIdHexString={aedPeripheralIdHexString}" + 
                   $"\nCommandParametersHexString={commandParameterValueHexString}\n" +
                   $"Guid={BuildImpl()}";
        }

        /// <summary>
        /// Only SetDeviceName has its own parameter encoding; every other command, scenario
        /// included, uses 8-digit hex.
        /// </summary>
        private static string FormulateCommandParameterString(IAedBroadcastPayloadBuilder.EAedCommandIds commandId, uint commandParameterValue) => commandId switch
        {
            IAedBroadcastPayloadBuilder.EAedCommandIds.SetDeviceName => FormulateDeviceRenameCommandParameterString(commandParameterValue),
            _ => FormulateDefaultOrScenarioCommandParameterString(commandParameterValue),
        };

        /// <summary>
        /// For example 5 gives "00000005" and 255 gives "000000FF", which BuildImpl later
        /// lowercases.
        /// </summary>
        private static string FormulateDefaultOrScenarioCommandParameterString(uint commandParameterValue) => commandParameterValue.ToString("X8");

        /// <summary>
        /// Writes the number as ASCII decimal digits, second digit first, padded with zeros to 8
        /// hex characters.
        /// </summary>
        private static string FormulateDeviceRenameCommandParameterString(uint commandParameterValue)
        {
            // D2 pads to at least two digits, so 7 becomes "07"; a three-digit value gives three
            // characters, and only the first two are used below.
            var rawString = commandParameterValue.ToString("D2"); //value can go up to 99 so we need at least 2 bytes

            // For example 7 gives "07", and '7' is 0x37 and '0' is 0x30, so the result is
            // "00003730"; 42 gives "00003234".
            return $"0000{(byte)rawString[1]:X2}{(byte)rawString[0]:X2}"; //prepend the zeros we need to form a uint16 (4 chars assuming string-hexadecimal format)
        }
    }
}
