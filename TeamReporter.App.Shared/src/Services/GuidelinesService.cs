/*
 * Drives the guideline characteristics of a BLE training device. It selects guideline slots by
 * writing a number to Enumeration or Activation and waiting for the Status notification that
 * follows. It also reads and rewrites guideline descriptions, and sets compression, ventilation
 * and BLS scoring values. GetGuidelineDescription relies on Enumeration choosing which slot the
 * next Description read returns. ConfigureAHAGuideline chains the other methods: find the AHA
 * slot, activate it, copy it into a user-defined slot, write ventilation rate limits, then
 * activate the copy. The class keeps no fields, and all device access goes through the statically
 * imported characteristic definitions.
 */
using Zalrevel.Ble;
using Zalrevel.Ble.CharacteristicAccess;
using Zalrevel.Ble.Constants;
using Zalrevel.Ble.Constants.Enums;
using Zalrevel.Ble.Guidelines;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;
using System;
using System.Linq;
using System.Threading.Tasks;
using TeamReporter.App.Shared.AOP.Attributes;
using TeamReporter.App.Shared.Helpers;
using TeamReporter.App.Shared.Models.Common;
using Zalrevel.Helpers;
using static Zalrevel.Ble.ServiceDefinitions.GuidelinesServiceDefinition;

namespace TeamReporter.App.Shared.Services
{
    public class GuidelinesService : IGuidelinesService
    {
        [AsyncErrorHandler]
        public async Task<GuidelinesStatus> EnumerateGuideline(Device device, int number)
        {
            GuidelinesStatus result = null;
            var taskCompletionSource = new TaskCompletionSource<GuidelinesStatus>();
            // TrySetResult keeps only the first notification; later ones are ignored rather than
            // throwing.
            CharacteristicAccessService<GuidelinesStatus>.OnNotificationReceived onStatusReceived = (newValue) => taskCompletionSource.TrySetResult(newValue);
            // Subscribing before the write ensures a status that the device sends right after the
            // write is not missed.
            await Status.SubscribeAsync(device, onStatusReceived);
            // Convert.ToByte throws OverflowException for numbers outside 0–255.
            await Enumeration.WriteAsync(device, Convert.ToByte(number));
            result = await taskCompletionSource.Task.WithTimeoutInMs(10 * 1000);
            // A device that sends no status within 10 s ends the wait with a TimeoutException.
            // Unsubscribe only after the result arrives, so the handler is not left attached
            // between calls.
            await Status.UnsubscribeAsync(device, onStatusReceived);
            return result;
        }
        [AsyncErrorHandler]
        public async Task<GuidelinesStatus> ActivateGuideline(Device device, int guidelineNumber)
        {

            GuidelinesStatus result = null;
            var taskCompletionSource = new TaskCompletionSource<GuidelinesStatus>();
            // Uses the same subscribe, write, wait and unsubscribe sequence as EnumerateGuideline,
            // but the byte goes to Activation.
            CharacteristicAccessService<GuidelinesStatus>.OnNotificationReceived onStatusReceived = (newValue) => taskCompletionSource.TrySetResult(newValue);
            await Status.SubscribeAsync(device, onStatusReceived);
            await Activation.WriteAsync(device, Convert.ToByte(guidelineNumber));
            result = await taskCompletionSource.Task.WithTimeoutInMs(10 * 1000);
            await Status.UnsubscribeAsync(device, onStatusReceived);
            return result;
        }
        [AsyncErrorHandler]
        public async Task<GuidelinesDescription> SetAsUserDefinedGuideline(Device device, GuidelinesDescription description = null)
        {
            // This is the slot count and, because slots are numbered from 1, also the number of
            // the last slot.
            byte availableGuidelines = await Available.ReadAsync(device);
            

            GuidelinesStatus activeScheme = await Status.ReadAsync(device);
            // Enumerates the last slot; its status tells whether that slot holds an official
            // guideline.
            GuidelinesStatus activatedScheme = await EnumerateGuideline(device, availableGuidelines);
            
            if (description == null)
                description = await Description.ReadAsync(device);
            
            // Selects the description's own slot again before deciding where its copy goes.
            await EnumerateGuideline(device, description.Number);
            
            // Example: with 3 slots, slot 2 active, a description numbered 2 that is not
            // user-defined, and slot 3 official, the copy goes to a new slot 4. If any condition
            // fails, for instance slot 3 is not official, slot 3 is overwritten instead.
            if (activeScheme.Number == description.Number && !description.IsUserDefined && activatedScheme.IsOfficial)
            {
                description.Number = (byte)(availableGuidelines + 1);
            }
            else
            {
                description.Number = availableGuidelines;
            }
            // The caller's description object is changed in place, so callers see the new Number.
            description.IsUserDefined = true;
            await Description.WriteAsync(device, description);
            return description;
        }

        [AsyncErrorHandler]
        public async Task ConfigureAHAGuideline(Device device, CprProtocolEnum cprProtocol)
        {
            // Searches the slots for an AHA description; if none matches, it gets whatever
            // GetGuidelineDescription falls back to.
            var ventilationRateScheme = await GetGuidelineDescription(device, GuidelinesOrganisation.Ahaheartcode);
            
            // Enum.HasFlag on a constant tests that every bit of device.DeviceType lies inside
            // that constant. Activation is therefore skipped only for a device type that lies
            // inside both constants and whose AHA description is older than 2020.
            if (!(ZalrevelDeviceType.ZalrevelBluetoothManikin.HasFlag(device.DeviceType) && ZalrevelDeviceType.QCPR.HasFlag(device.DeviceType) && ventilationRateScheme.Year < 2020))
            {
                var activeScheme = await EnumerateGuideline(device, ventilationRateScheme.Number);
                await ActivateGuideline(device, activeScheme.Number);
            }

            // Activate temporary guideline to alter ventilation settings
            await SetAsUserDefinedGuideline(device, ventilationRateScheme);

            var ventilationRateSchemeDescription = new VentilationRateGuideline();

            // Adult writes limits 20–30 and Pediatric writes 6–30. Any other protocol returns
            // after the copy was written but without activating it.
            switch (cprProtocol)
            {
                case CprProtocolEnum.Adult:
                    ventilationRateSchemeDescription.LowerLimit = 20;
                    ventilationRateSchemeDescription.UpperLimit = 30;
                    await GuidelinesServiceDefinition.VentilationRate.WriteAsync(device, ventilationRateSchemeDescription);
                    break;

                case CprProtocolEnum.Pediatric:
                    ventilationRateSchemeDescription.LowerLimit = 6;
                    ventilationRateSchemeDescription.UpperLimit = 30;
                    await GuidelinesServiceDefinition.VentilationRate.WriteAsync(device, ventilationRateSchemeDescription);
                    break;

                default:
                    return;
            }

            // SetAsUserDefinedGuideline renumbered this same object, so this activates the
            // user-defined copy, not the original AHA slot.
            await ActivateGuideline(device, ventilationRateScheme.Number);
        }

        [AsyncErrorHandler]
        public async Task ConfigureSRFACGuideline(Device device)
        {
            var compressionDepthScheme = await CompressionDepth.ReadAsync(device);
            
            // Each HasFlag passes when all of the device type's bits lie inside that constant.
            // Other devices keep their compression depth unchanged.
            if (ZalrevelDeviceType.QCPR.HasFlag(device.DeviceType)
            || ZalrevelDeviceType.QCPR25.HasFlag(device.DeviceType)
            || ZalrevelDeviceType.BasicDeviceEmulation.HasFlag(device.DeviceType)
            || ZalrevelDeviceType.ZalrevelBluetoothManikin.HasFlag(device.DeviceType)
            )
            {
                compressionDepthScheme.LowerLimit = 40;
                // Setting this to false turns the too-deep penalty on.
                compressionDepthScheme.DisableScorePenaltyOnToDeep = false;
                await CompressionDepth.WriteAsync(device, compressionDepthScheme);
            }
        }

        [AsyncErrorHandler]
        public async Task<GuidelinesDescription> GetGuidelineDescription(Device device, GuidelinesOrganisation guidelinesOrganisation, GuidelinesDescription description = null)
        {

            if (description == null)
            {
                description = await Description.ReadAsync(device);
            }

            var availableGuidelines = await Available.ReadAsync(device);

            // With no slots, the given or current description comes back unchanged.
            if (availableGuidelines == 0)
                return description;

            // Each slot is enumerated before its Description is read. Example: with 3 slots and
            // AHA in slot 2, slots 1 and 2 are visited and slot 2's description is returned.
            for (int i = 1; i <= availableGuidelines; i++)
            {
                await EnumerateGuideline(device, i);
                description = await Description.ReadAsync(device);

                if (description.Organization == guidelinesOrganisation)
                    return description;
            }

            // When no slot matched, the device is left on the last enumerated slot, and a fresh
            // read replaces any description the caller passed in.
            description = await Description.ReadAsync(device);
            return description;
        }

        [AsyncErrorHandler]
        public virtual async Task ConfigureCustomGuidelineAsync(Device device)
        {

            // Prepare current saved custom guideline values
            var defaultCustomGuideline = (await device.ReadGuidelinesAsync()).FirstOrDefault(g => g.Description.Organization == GuidelinesOrganisation.Ahaheartcode)?.Details.ToCustomGuidelineDetails();
            // If the device has no AHA guideline, nothing is changed.
            if (defaultCustomGuideline == null)
                return;
            // This stays false, so the later call leaves pre-ventilation usage at the device
            // default.
            bool isVentRateNullable = false;

            // Saved limits are looked up for the protocol derived from the device type, and they
            // overwrite the device's AHA values.
            var currentProtocol = ManikinHelper.ConvertManikinTypeToGuideline(device.DeviceType);
            var currentCompGuideline = ManikinHelper.GetSavedCompressionGuideLine(currentProtocol);
            var currentVentGuideline = ManikinHelper.GetSavedVentilationGuideLine(currentProtocol);
            defaultCustomGuideline.CompressionDepthGuideline_DisableScorePenaltyOnToDeep = currentCompGuideline.DisableScorePenaltyOnToDeep;
            // Convert.ToByte throws OverflowException when a saved limit lies outside 0–255.
            defaultCustomGuideline.CompressionDepthGuideline_LowerLimit = Convert.ToByte(currentCompGuideline.LowerLimit);
            defaultCustomGuideline.CompressionDepthGuideline_UpperLimit = Convert.ToByte(currentCompGuideline.UpperLimit);
            defaultCustomGuideline.VentilationVolumeGuideline_MinVentilationVolumeInMl = currentVentGuideline.MinVentilationVolumeInMl;
            defaultCustomGuideline.VentilationVolumeGuideline_MaxVentilationVolumeInMl = currentVentGuideline.MaxVentilationVolumeInMl;

            await device.ActivateCustomGuidelineAsync(defaultCustomGuideline, GuidelinesOrganisation.Ahaheartcode);



            // Hand position scoring is requested on, but it takes effect only where the device
            // marks it writable.
            await ChangeHandPositionAndPreVentilationFeedbackAsync(device, true, isVentRateNullable);
        }

        [AsyncErrorHandler]
        public async Task ChangeHandPositionAndPreVentilationFeedbackAsync(Device device, bool handPositionEnabled, bool preVentilationEnabled)
        {
            // The device defaults decide which overrides are allowed and supply the fallback
            // values.
            var defaultBlsSettings = await BlsDefaultSettings.ReadAsync(device);
            var blsSettings = await BlsClientOverrideSettings.ReadAsync(device);

            blsSettings.IsHandPositionScoringEnabled = defaultBlsSettings.IsHandPositionScoringWritable
                ? handPositionEnabled
                : defaultBlsSettings.IsHandPositionScoringEnabledByDefault;

            blsSettings.PreVentilationsUsage = preVentilationEnabled
                ? PreVentilationsUsageCommand.DontPenalizeForDevicesThatDoNotUsePreVentilations
                : defaultBlsSettings.PreVentilationsUsageByDefault;

            // Inflation time and shallow volume scoring go back to their defaults on every call,
            // dropping any earlier overrides.
            blsSettings.IsInflationTimeScoringEnabled = defaultBlsSettings.IsInflationTimeScoringEnabledByDefault;
            blsSettings.IsVentilationVolumeShallowScoringEnabled = defaultBlsSettings.IsVentilationVolumeShallowScoringEnabledByDefault;
            await BlsClientOverrideSettings.WriteAsync(device, blsSettings);
        }
    }
}
