namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Only enable (0x01) is named; 0x00 reads as Unknown.
    /// </summary>
    public enum LsuFlightModeCode : byte
    {
        // ReSharper disable BadControlBracesIndent

        Enable = 0x01,
        Unknown = 0x00

        // ReSharper restore BadControlBracesIndent
    }

}
