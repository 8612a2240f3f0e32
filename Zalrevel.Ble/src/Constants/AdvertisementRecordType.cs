namespace Zalrevel.Ble.Constants
{
    /// <summary>
    /// Type byte of an advertisement record, as assigned by the Bluetooth SIG.
    /// </summary>
    public enum AdvertisementRecordType : byte
    {
        Appearance = 0x19,

        ManufacturerSpecificData = 0xFF,
    }
}
