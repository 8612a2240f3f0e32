namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Response byte; values start at 1, so 0 has no name.
    /// </summary>
    public enum LsuControlPointOperationResponseCode : byte
    {
        // ReSharper disable BadControlBracesIndent

        Success = 0x01,
        Invalid = 0x02

        // ReSharper restore BadControlBracesIndent
    }

}
