using System;

namespace Zalrevel.Ble.Constants.Enums
{
    /// <summary>
    /// Describes the applicable types of services UUIDs and carries internal significance only for the purposes of uniformizing the
    /// publically exposed views of the UUIDs to the various host environments e.g. UWP will receive all service UUIDs as "short"
    /// i.e. <see cref="ShortUuid"/> where-as Android will publish all UUIDs as "full-fledged" i.e. <see cref="FullFledgedUuid"/>
    /// </summary>
    [Flags] //ble, short-service-uuid, full-service-uuid, serial-port
    internal enum EServiceUuidType
    {
        /// <summary>
        /// Bit 1 marks the short form; the size bits at 16 and 32 are always combined with it.
        /// </summary>
        ShortUuid = 1, //https://www.bluetooth.com/specifications/assigned-numbers/16-bit-uuids-for-members/

        /// <summary>
        /// Bit 2 marks the full form; the size bit at 64 is always combined with it.
        /// </summary>
        FullFledgedUuid = 2, //@"https://www.bluetooth.com/specifications/assigned-numbers/service-discovery/"


        /// <summary>
        /// Value 17: a short UUID two bytes long. Check for it with HasFlag, since ShortUuid on its
        /// own also matches.
        /// </summary>
        ShortUuidOf2Bytes = ShortUuid | 16,

        /// <summary>
        /// Value 33: a short UUID four bytes long.
        /// </summary>
        ShortUuidOf4Bytes = ShortUuid | 32,

        /// <summary>
        /// Value 66: a full 128-bit UUID.
        /// </summary>
        FullUuid16Bytes = FullFledgedUuid | 64,
    }
}
