using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions.Lsu
{
    /// <summary>
    /// Overrides the suction: whether the override is on, then the vacuum setting to use, in the
    /// same two-byte form as LsuSuctionParameters.VacuumSetting.
    /// </summary>
    public partial class LsuSuctionControlOverride
    {
        public bool IsOverrideEnabled { get; set; }
        public ushort VacuumSetting { get; set; }

        public byte[] ToByteArray()
        {
            return new ByteArrayBuilder()
                .Append(IsOverrideEnabled)
                .Append(VacuumSetting)
                .ToByteArray();
        }
    }
}
