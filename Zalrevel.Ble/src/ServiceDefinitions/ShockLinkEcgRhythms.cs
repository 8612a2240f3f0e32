/*
 * Names the one-byte rhythm codes 0x00 to 0x0D without gaps, one rhythm per byte.
 * VentricularFibrillation is 0x00, so it is also the default value of the type.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum ShockLinkEcgRhythms : byte
    {
        // ReSharper disable BadControlBracesIndent

        VentricularFibrillation    = 0x00,
        NormalSinusRhythm70       = 0x01,
        SlowVentricularTachycardia = 0x02,
        FastVentricularTachycardia = 0x03,
        SupraventricularTachycardia= 0x04,
        Asystole      = 0x05,
        Bradycardia   = 0x06,
        PeaMode   = 0x07,
        ConversionMode   = 0x08,
        PacingMode   = 0x09,
        /// <summary>
        /// Members that differ only by the number in their name are separate codes, not a base code
        /// plus an offset.
        /// </summary>
        NormalSinusRhythm100       = 0x0A,
        NormalSinusRhythm140       = 0x0B,
        SupraventricularTachycardia200       = 0x0C,
        SupraventricularTachycardia270       = 0x0D
        // ReSharper restore BadControlBracesIndent
    }
}
