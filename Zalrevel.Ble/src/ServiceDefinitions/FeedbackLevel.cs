namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Severity from 0 (Ok) upward to HighAlert at 3.
    /// </summary>
    public enum FeedbackLevel : byte
    {
        // ReSharper disable BadControlBracesIndent
        
        Ok        = 0x00,
        Warning   = 0x01,
        Alert     = 0x02,
        HighAlert = 0x03
        
        // ReSharper restore BadControlBracesIndent
    }
}
