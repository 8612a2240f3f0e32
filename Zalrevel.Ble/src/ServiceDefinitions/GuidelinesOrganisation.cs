/*
 * Names one-byte codes for the organisation whose guidelines apply, each with its full name as
 * display text. Zero means not applicable and is the default, 0xFF covers any other organisation,
 * and 4 to 0xFE are unnamed.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum GuidelinesOrganisation : byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Not applicable"       )] OrgNotApplicable = 0,
        [System.ComponentModel.Description("American Heart Association")] Aha          = 1,
        [System.ComponentModel.Description("European Resuscitation Council" )] Erc     = 2,
        [System.ComponentModel.Description("Newborn life support"     )] Nls            = 3,
        [System.ComponentModel.Description("Other"                    )] Other          = 0xFF

        // ReSharper restore BadControlBracesIndent
    }

}
