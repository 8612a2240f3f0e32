/*
 * Names one-byte region codes with display text: 0 for not applicable, 1 and 2 for specific
 * regions, and 0xFF for any other.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum GeographicRegion : byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Not applicable")] RegionNotApplicable = 0,
        [System.ComponentModel.Description("United States" )] Us                  = 1,
        [System.ComponentModel.Description("Europe"        )] Eu                  = 2,
        [System.ComponentModel.Description("Other"         )] Other               = 0xFF

        // ReSharper restore BadControlBracesIndent
    }
}
