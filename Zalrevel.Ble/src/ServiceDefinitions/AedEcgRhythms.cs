/*
 * Byte-backed rhythm codes, contiguous from 0 to 8. NoEcgRhythm is 0, so an unset byte reads as no
 * rhythm.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum AedEcgRhythms : byte
    {
        NoEcgRhythm = 0,

        VentricularFibrillation = 1,

        NormalSinusRhythm = 2,

        SlowVentricularTachycardia = 3,

        FastVentricularTachycardia = 4,

        SupraventricularTachycardia = 5,

        Asystole = 6,

        Bradycardia = 7,

        PeaMode = 8
    }
}
