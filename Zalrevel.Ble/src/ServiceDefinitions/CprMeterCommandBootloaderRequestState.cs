namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// State carried with a bootloader request message.
    /// </summary>
    public enum CprMeterCommandBootloaderRequestState : byte
    {
        // ReSharper disable BadControlBracesIndent

        Start    = 0x00,
        Complete = 0x01,
        Abort    = 0x02

        // ReSharper restore BadControlBracesIndent
    }
}
