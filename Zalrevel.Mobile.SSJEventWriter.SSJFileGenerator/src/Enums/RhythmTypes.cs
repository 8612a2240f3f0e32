/*
 * Lists heart rhythm kinds, each tagged with a lower-case snake_case Description label. Code that
 * reads DescriptionAttribute can use that label as the written name in place of the member name.
 */
using System.ComponentModel;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums
{
    public enum RhythmTypes
    {
        /// <summary>
        /// Declaration order fixes the underlying integers: NoEcgRhythm is 0 and PeaMode is 8, so
        /// inserting a member shifts every later value.
        /// </summary>
        [Description("no_ecg")]
        NoEcgRhythm,
        [Description("ventricular_fibrillation")]
        VentricularFibrillation,
        [Description("normal_sinus")]
        NormalSinusRhythm,
        [Description("slow_ventricular_tachycardia")]
        SlowVentricularTachycardia,
        [Description("fast_ventricular_tachycardia")]
        FastVentricularTachycardia,
        [Description("supraventricular_tachycardia")]
        SupraventricularTachycardia,
        [Description("asystole")]
        Asystole,
        [Description("bradycardia")]
        Bradycardia,
        [Description("pea_mode")]
        PeaMode
    }
}
