/*
 * A typed class for the bootloader Nordic reply, with no extra parsing beyond the base message.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public class CprMeterResponseBootloaderNordic : CprMeterResponse { }
}
