/*
 * Names one-byte CPR protocol codes 1 to 6, plus Automatic at 0xFF. Zero has no member, so
 * default(CprProtocolEnum) is unnamed.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum CprProtocolEnum : byte
    {
        // ReSharper disable BadControlBracesIndent

        SingleRescuerCpr      = 1,
        TwoRescuerCpr         = 2,
        CompressionsOnly      = 3,
        VentilationsOnly      = 4,
        HighPerformanceCpr    = 5,
        ForeignObjectTraining = 6,
        Automatic             = 0xFF

        // ReSharper restore BadControlBracesIndent
    }

}
