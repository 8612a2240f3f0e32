/*
 * Byte-backed codes: 0 Unknown (the default), 14 InProgress and 15 Inactive. Any other byte has no
 * name.
 */
using System.ComponentModel;

namespace Zalrevel.Ble.Constants.Enums
{
    public enum ZalrevelSessionState : byte
    {
        [Description("Unknown")]
        Unknown = 0,

        [Description("In progress")]
        InProgress = 14,

        [Description("Inactive")]
        Inactive = 15
    }
}
