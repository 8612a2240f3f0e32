/*
 * Wave kinds with short lower-case Description labels; Unknown has value 0, so an unset field of
 * this type reads as Unknown.
 */
using System.ComponentModel;

namespace Zalrevel.Mobile.SSJEventWriter.SSJFileGenerator.Enums
{
    public enum WaveType
    {
        [Description("unknown")]
        Unknown,
        [Description("comp")]
        Compression,
        [Description("vent")]
        Ventilation
    }
}
