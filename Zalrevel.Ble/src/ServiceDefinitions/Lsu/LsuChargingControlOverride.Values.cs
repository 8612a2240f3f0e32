using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    /// <summary>
    /// Overrides the charger: whether the override is on, then the charging state to force.
    /// </summary>
    public partial class LsuChargingControlOverride
    {
        public bool IsOverrideEnabled { get; set; }
        public LsuChargingState ChargingState { get; set; }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(IsOverrideEnabled)
                .Append(ChargingState)
                .ToByteArray();
        }
    }
}
