/*
 * Gathers one complete set of guideline settings into a single object that Json.NET can write and
 * read. Each part is typed only by an interface from the SSJ file generator abstractions, so any
 * implementing class can be plugged in, such as the concrete guideline classes in this namespace.
 * The object itself holds no logic and keeps no checks across parts. A part left null stays null
 * and is written as null.
 */
using Newtonsoft.Json;

namespace TeamReporter.DataBase.Models.Guideline
{
    /// <summary>
    /// Implementing IGuidelines lets the SSJ file generator use this model directly. Callers must
    /// fill each part they need before handing it over.
    /// </summary>
    public class GuidelinesModel : Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IGuidelines
    {
        /// <summary>
        /// JsonProperty includes every property even under opt-in member serialization. Reading
        /// JSON back into these interface-typed properties needs concrete types supplied, for
        /// example by a converter or type-name settings, because Json.NET cannot construct an
        /// interface.
        /// </summary>
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IGuidelinesDescription GuidelinesDescription { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IPreVentilationGuideline PreVentilationGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationCountGuideline VentilationCountGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionCountGuideline CompressionCountGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionDepthGuideline CompressionDepthGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionDetectionGuideline CompressionDetectionGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionInactivityGuideline CompressionInactivityGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionRateGuideline CompressionRateGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.ICompressionReleaseGuideline CompressionReleaseGuideline { get; set; }

        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationInflationTimeGuideline VentilationInflationTimeGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationRateGuideline VentilationRateGuideline { get; set; }
        
        [JsonProperty]
        public Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.ModelAbstractions.Guidelines.IVentilationVolumeGuideline VentilationVolumeGuideline { get; set; }
    }
}
