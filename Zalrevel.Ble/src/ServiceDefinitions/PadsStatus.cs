namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Pads state byte: 0 is off, 1 is on.
    /// </summary>
    public enum PadsStatus : byte
    {
        // ReSharper disable BadControlBracesIndent

        Off = 0x00,
        On  = 0x01

        // ReSharper restore BadControlBracesIndent
    }
}
