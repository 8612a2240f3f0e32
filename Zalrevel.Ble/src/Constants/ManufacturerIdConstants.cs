namespace Zalrevel.Ble.Constants
{
    /// <summary>
    /// Company identifiers at the start of advertised manufacturer data, read little-endian as a
    /// signed 16-bit value. None is an advertisement without manufacturer data; Unknown is a device
    /// whose manufacturer has not been read yet.
    /// </summary>
    public enum ManufacturerIdConstants : short
    {
        Unknown = -1,

        None = 0x0000,

        Apple_Inc = 0x004C,

        Zalrevel_Medical_AS = 0x0059,
    }
}
