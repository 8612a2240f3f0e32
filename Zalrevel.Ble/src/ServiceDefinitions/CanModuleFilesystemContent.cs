/*
 * Names the one-byte content code of a CAN module filesystem, with display text in a
 * DescriptionAttribute. Unknown at 0x00 is also the default value.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    public enum CanModuleFilesystemContent : Byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Unknown"         )] Unknown           = 0x00,
        [System.ComponentModel.Description("Audio Heart Lung")] AudioHeartLung    = 0x01,
        [System.ComponentModel.Description("Audio Heart Bowel")] AudioHeartBowel   = 0x02,
        [System.ComponentModel.Description("Audio Bowel Lung")] AudioBowelLung    = 0x03,
        [System.ComponentModel.Description("Audio Korotkoff" )] AudioKorotkoff    = 0x04,

        /// <summary>
        /// The blank line splits the named codes into two runs, 0x01 to 0x04 above it and 0x05 to
        /// 0x08 below, with no gaps inside either run.
        /// </summary>
        [System.ComponentModel.Description("Audio Lung"      )] AudioLung         = 0x05,
        [System.ComponentModel.Description("Audio Heart"     )] AudioHeart        = 0x06,
        [System.ComponentModel.Description("Audio Bowel"     )] AudioBowel        = 0x07,
        [System.ComponentModel.Description("Audio Complete"  )] AudioComplete     = 0x08,
        /// <summary>
        /// Stands apart at 0x14 (decimal 20). Codes 0x09 to 0x13 have no member and cast to unnamed
        /// values.
        /// </summary>
        [System.ComponentModel.Description("Audio Raw Complete")] AudioRawComplete  = 0x14

        // ReSharper restore BadControlBracesIndent
    }

}
