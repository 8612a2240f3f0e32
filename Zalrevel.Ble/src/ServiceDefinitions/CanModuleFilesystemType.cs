/*
 * Names the one-byte filesystem type of a CAN module. Only 0x01 names a type; 0x00 Unknown is the
 * default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum CanModuleFilesystemType : byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Unknown"                        )] Unknown = 0x00,
        [System.ComponentModel.Description("Zalrevel Simple Read-Only Filesystem")] Lsrofs  = 0x01

        // ReSharper restore BadControlBracesIndent
    }
}
