/*
 * Classifies a pause or shock transition by the sequence of event kinds around it.
 */
namespace Zalrevel.TeamReporter.SummaryVideoLabelCreator.Enums.Transition
{
    public enum TransitionType
    {
        /// <summary>
        /// Value 0, and the default filter of `ICalculations.GetOrderedPausesOfType`.
        /// </summary>
        CompressionVentilationCompression,
        VentilationCompression,
        CompressionToCompression,
        CompressionVentilation,
        VentilationCompressionVentilation,
        CompressionShockCompression,
        CompressionShockVentilation,
        VentilationShockCompression,
        VentilationShockVentilation,
        Unknown
    }
}
