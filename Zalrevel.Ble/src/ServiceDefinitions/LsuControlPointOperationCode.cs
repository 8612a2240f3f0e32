namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Control point operation byte: read is 0, erase is 1.
    /// </summary>
    public enum LsuControlPointOperationCode : byte
    {
        // ReSharper disable BadControlBracesIndent

        Read = 0x00,
        Erase = 0x01

        // ReSharper restore BadControlBracesIndent
    }

}
