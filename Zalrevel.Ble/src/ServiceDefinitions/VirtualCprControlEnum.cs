namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Virtual CPR switch: 0 disables, 1 enables.
    /// </summary>
    public enum VirtualCprControlEnum : byte
    {
        // ReSharper disable BadControlBracesIndent

        Disable = 0x00,
        Enable  = 0x01

        // ReSharper restore BadControlBracesIndent
    }
}
