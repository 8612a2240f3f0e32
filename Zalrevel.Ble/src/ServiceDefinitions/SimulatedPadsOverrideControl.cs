namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Override control byte: 0 off, 1 on.
    /// </summary>
    public enum SimulatedPadsOverrideControl : byte
    {
        // ReSharper disable BadControlBracesIndent

        Off = 0x00,
        On  = 0x01

        // ReSharper restore BadControlBracesIndent
    }
}
