/*
 * Collects twelve guideline objects, one for each aspect such as compression depth, rate and
 * release, or ventilation count, rate, volume and inflation time, plus a description. Each
 * property keeps its value in a private field. Every setter except the compression inactivity one
 * passes the assigned interface value to MapAndValidate.Map, with the matching concrete class as
 * the second type argument, and stores what Map returns. The compression inactivity setter calls
 * MapAndValidate.Validate instead. Getters return the stored field, so a read gives back whatever
 * Map or Validate returned, not necessarily the instance that was assigned.
 */
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.DeviceInfo;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines;
using Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Utils;
using Newtonsoft.Json;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Models.Guidelines
{
    public class Guidelines : IGuidelines
    {
        /// <summary>
        /// These backing fields are written only by their property setters in this class, so each
        /// one holds the result of Map or Validate.
        /// </summary>
        private ICompressionCountGuideline _compressionCountGuideline;
        private ICompressionInactivityGuideline _compressionInactivityGuideline;
        private ICompressionRateGuideline _compressionRateGuideline;
        private ICompressionReleaseGuideline _compressionReleaseGuideline;
        private IGuidelinesDescription _guidelinesDescription;
        private IPreVentilationGuideline _preVentilationGuideline;
        private IVentilationCountGuideline _ventilationCountGuideline;
        private IVentilationInflationTimeGuideline _ventilationInflationTimeGuideline;
        private IVentilationRateGuideline _ventilationRateGuideline;
        private IVentilationVolumeGuideline _ventilationVolumeGuideline;
        private ICompressionDepthGuideline _compressionDepthGuideline;
        private ICompressionDetectionGuideline _compressionDetectionGuideline;
        /// <summary>
        /// Assigning here stores Map's result for the CompressionCountGuideline class; each
        /// following property repeats this pattern with its own concrete class.
        /// </summary>
        public ICompressionCountGuideline CompressionCountGuideline
        {
            get => _compressionCountGuideline;
            set => _compressionCountGuideline = MapAndValidate.Map<ICompressionCountGuideline, CompressionCountGuideline>(value);
        }

        public ICompressionDepthGuideline CompressionDepthGuideline
        {
            get => _compressionDepthGuideline;
            set => _compressionDepthGuideline = MapAndValidate.Map<ICompressionDepthGuideline, CompressionDepthGuideline>(value);
        }
        
        public ICompressionDetectionGuideline CompressionDetectionGuideline
        {
            get => _compressionDetectionGuideline;
            set => _compressionDetectionGuideline = MapAndValidate.Map<ICompressionDetectionGuideline, CompressionDetectionGuideline>(value);
        }

        /// <summary>
        /// This is the one setter that calls MapAndValidate.Validate instead of Map; its concrete
        /// type argument is still the same-named class.
        /// </summary>
        public ICompressionInactivityGuideline CompressionInactivityGuideline
        {
            get => _compressionInactivityGuideline;
            set => _compressionInactivityGuideline = MapAndValidate.Validate<ICompressionInactivityGuideline, CompressionInactivityGuideline>(value);
        }

        public ICompressionRateGuideline CompressionRateGuideline
        {
            get => _compressionRateGuideline;
            set => _compressionRateGuideline = MapAndValidate.Map<ICompressionRateGuideline, CompressionRateGuideline>(value);
        }

        public ICompressionReleaseGuideline CompressionReleaseGuideline
        {
            get => _compressionReleaseGuideline;
            set => _compressionReleaseGuideline = MapAndValidate.Map<ICompressionReleaseGuideline, CompressionReleaseGuideline>(value);
        }

        /// <summary>
        /// The description is mapped in the same way as the guideline objects, into the
        /// GuidelinesDescription class.
        /// </summary>
        public IGuidelinesDescription GuidelinesDescription
        {
            get => _guidelinesDescription;
            set => _guidelinesDescription = MapAndValidate.Map<IGuidelinesDescription, GuidelinesDescription>(value);
        }

        public IPreVentilationGuideline PreVentilationGuideline
        {
            get => _preVentilationGuideline;
            set => _preVentilationGuideline = MapAndValidate.Map<IPreVentilationGuideline, PreVentilationGuideline>(value);
        }

        public IVentilationCountGuideline VentilationCountGuideline
        {
            get => _ventilationCountGuideline;
            set => _ventilationCountGuideline = MapAndValidate.Map<IVentilationCountGuideline, VentilationCountGuideline>(value);
        }

        public IVentilationInflationTimeGuideline VentilationInflationTimeGuideline
        {
            get => _ventilationInflationTimeGuideline;
            set => _ventilationInflationTimeGuideline = MapAndValidate.Map<IVentilationInflationTimeGuideline, VentilationInflationTimeGuideline>(value);
        }

        public IVentilationRateGuideline VentilationRateGuideline
        {
            get => _ventilationRateGuideline;
            set => _ventilationRateGuideline = MapAndValidate.Map<IVentilationRateGuideline, VentilationRateGuideline>(value);
        }

        public IVentilationVolumeGuideline VentilationVolumeGuideline
        {
            get => _ventilationVolumeGuideline;
            set => _ventilationVolumeGuideline = MapAndValidate.Map<IVentilationVolumeGuideline, VentilationVolumeGuideline>(value);
        }
    }
}
