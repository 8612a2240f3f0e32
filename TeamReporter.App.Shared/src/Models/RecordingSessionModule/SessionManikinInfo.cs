/*
 * Gathers a manikin's identity and CPR guideline settings for a recording session, reading the
 * guideline values over BLE from a connected device. FillManikinData reads each guideline
 * characteristic in turn, awaiting one read before starting the next, and stores each result on a
 * property. Of all the properties, only the four identity strings carry explicit JSON property
 * names.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Zalrevel.Ble;
using TeamReporter.App.Shared.AOP.Attributes;
using Zalrevel.Ble.ServiceDefinitions;
using Zalrevel.Ble.ServiceDefinitions.Guideline;

namespace TeamReporter.App.Shared.Models.RecordingSessionModule
{
    public class SessionManikinInfo
    {
        /// <summary>
        /// The JSON key is taken from nameof, so renaming the property also renames the serialized
        /// key.
        /// </summary>
        [JsonProperty(nameof(BLEAppVersion))]
        public string BLEAppVersion { get; set; }

        [JsonProperty(nameof(ManikinType))]
        public string ManikinType { get; set; }

        [JsonProperty(nameof(ManikinName))]
        public string ManikinName { get; set; }

        [JsonProperty(nameof(SerialNumber))]
        public string SerialNumber { get; set; }

        public VentilationRateGuideline VentilationRateGuideline { get; set; }

        public VentilationInflationTimeGuideline VentilationInflationTimeGuideline { get; set; }

        public VentilationVolumeGuideline VentilationVolumeGuideline { get; set; }

        public CompressionCountGuideline CompressionCountGuideline { get; set; }

        public CompressionDepthGuideline CompressionDepthGuideline { get; set; }

        public CompressionDetectionGuideline CompressionDetectionGuideline { get; set; }

        public CompressionInactivityGuideline CompressionInactivityGuideline { get; set; }

        public CompressionRateGuideline CompressionRateGuideline { get; set; }

        public CompressionReleaseGuideline CompressionReleaseGuideline { get; set; }

        public GuidelinesDescription GuidelinesDescription { get; set; }

        public VentilationCountGuideline VentilationCountGuideline { get; set; }

        public PreVentilationGuideline PreVentilationGuideline { get; set; }

        /// <summary>
        /// If a read throws, properties assigned before it keep their new values and later ones
        /// keep whatever they held before the call.
        /// </summary>
        [AsyncErrorHandler]
        public async Task FillManikinData(Device device)
        {
            // With no device, the method returns without touching any property, so earlier values
            // remain.
            if (device == null) return;

            // Only the name comes from the device object itself; this method does not set
            // BLEAppVersion, ManikinType or SerialNumber.
            ManikinName = device.Name;

            CompressionCountGuideline = await GuidelinesServiceDefinition.CompressionCount.ReadAsync(device);
            CompressionDepthGuideline = await GuidelinesServiceDefinition.CompressionDepth.ReadAsync(device);
            CompressionDetectionGuideline = await GuidelinesServiceDefinition.CompressionDetection.ReadAsync(device);
            CompressionInactivityGuideline = await GuidelinesServiceDefinition.CompressionInactivity.ReadAsync(device);
            CompressionRateGuideline = await GuidelinesServiceDefinition.CompressionRate.ReadAsync(device);
            CompressionReleaseGuideline = await GuidelinesServiceDefinition.CompressionRelease.ReadAsync(device);

            // Ventilation rate, inflation time and volume are read only when the device exposes
            // that characteristic; otherwise the property keeps its prior value, which is null on
            // a new instance.
            if (await GuidelinesServiceDefinition.VentilationRate.HasCharacteristicAsync(device))
                VentilationRateGuideline = await GuidelinesServiceDefinition.VentilationRate.ReadAsync(device);

            if (await GuidelinesServiceDefinition.VentilationInflationTime.HasCharacteristicAsync(device))
                VentilationInflationTimeGuideline = await GuidelinesServiceDefinition.VentilationInflationTime.ReadAsync(device);

            if (await GuidelinesServiceDefinition.VentilationVolume.HasCharacteristicAsync(device))
                VentilationVolumeGuideline =  await GuidelinesServiceDefinition.VentilationVolume.ReadAsync(device);

            // The description, ventilation count and pre-ventilation guidelines are read without a
            // presence check.
            GuidelinesDescription = await GuidelinesServiceDefinition.Description.ReadAsync(device);
            VentilationCountGuideline = await GuidelinesServiceDefinition.VentilationCount.ReadAsync(device);
            PreVentilationGuideline = await GuidelinesServiceDefinition.PreVentilationGuideline.ReadAsync(device);
        }
    }
}
