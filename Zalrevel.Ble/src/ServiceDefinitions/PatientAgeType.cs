namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Patient age category; 0 is Adult, and 0xFF covers other categories.
    /// </summary>
    public enum PatientAgeType : byte
    {
        // ReSharper disable BadControlBracesIndent

        Adult    = 0x00,
        Child    = 0x01,
        Infant   = 0x02,
        Newborn  = 0x03,
        Other    = 0xFF

        // ReSharper restore BadControlBracesIndent
    }
}
