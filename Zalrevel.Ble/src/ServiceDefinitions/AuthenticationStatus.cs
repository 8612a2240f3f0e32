/*
 * Byte codes: only 0, 0xAA and 0x55 are named; Unknown is the default.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum AuthenticationStatus : byte
    {
        Unknown = 0,

        Failed = 0xAA,

        Success = 0x55
    }
}
