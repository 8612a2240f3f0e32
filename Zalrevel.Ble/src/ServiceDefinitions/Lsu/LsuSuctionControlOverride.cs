using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public partial class LsuSuctionControlOverride : IPredefinedWritableCharacteristicObject
    {
    }
}
