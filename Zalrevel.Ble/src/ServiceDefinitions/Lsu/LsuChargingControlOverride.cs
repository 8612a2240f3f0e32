using Zalrevel.Ble.CharacteristicAccess;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    public partial class LsuChargingControlOverride : IPredefinedWritableCharacteristicObject
    {
    }
}
