/*
 * Maps each one-byte CAN module board type code to a named member. Each member carries a
 * DescriptionAttribute with display text that reflection can read. Codes run without gaps from
 * 0x00 to 0x2C, one member per code, so no two names share a value and ToString is unambiguous for
 * every defined code. A byte outside that range still casts to the type but matches no member, and
 * Enum.IsDefined returns false for it.
 */
using System;

namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// Backed by Byte, so a code is read or written as exactly one byte. Unknown is 0x00, so it is
    /// also the value of default(CanModuleBoardType) and of any zero-initialised field.
    /// </summary>
    public enum CanModuleBoardType : Byte
    {
        // ReSharper disable BadControlBracesIndent

        [System.ComponentModel.Description("Unknown"                    )] Unknown           = 0x00,
        /// <summary>
        /// Variants are separate codes, not combinable bits: Pulse is 0x01, PulseSmall 0x16,
        /// Pulse2Ch 0x21, Pulse2ChSmall 0x27 and PulseL4 0x29, so a test for any pulse board must
        /// list each code.
        /// </summary>
        [System.ComponentModel.Description("Pulse"                     )] Pulse             = 0x01,
        /// <summary>
        /// Audio boards likewise sit at 0x02, 0x1C, 0x23 and 0x28. OR-ing two codes just lands on
        /// another board, e.g. 0x02 | 0x01 = 0x03, which is RaInterface.
        /// </summary>
        [System.ComponentModel.Description("Audio"                     )] Audio             = 0x02,
        [System.ComponentModel.Description("RaInterface"                )] RaInterface       = 0x03,
        /// <summary>
        /// ToString gives the member name without the space, while the Description attribute holds
        /// the spaced text, so any text matching must use one source consistently.
        /// </summary>
        [System.ComponentModel.Description("Zalrevel Link"              )] ZalrevelLink       = 0x04,
        [System.ComponentModel.Description("String Pot"                )] StringPot         = 0x05,
        [System.ComponentModel.Description("Ecg Leads"                 )] EcgLeads          = 0x06,
        [System.ComponentModel.Description("Bladder"                   )] Bladder           = 0x07,
        [System.ComponentModel.Description("Cpr"                       )] Cpr               = 0x08,
        /// <summary>
        /// Gpio variants are separate codes too: Gpio 0x09, GpioSmall 0x15 and Gpio8Pin 0x1D.
        /// </summary>
        [System.ComponentModel.Description("Gpio"                      )] Gpio              = 0x09,
        [System.ComponentModel.Description("Piezo Valve"                )] PiezoValve        = 0x0A,
        [System.ComponentModel.Description("Motor"                     )] Motor             = 0x0B,
        [System.ComponentModel.Description("Simbaby Bladders"          )] SimbabyBladders   = 0x0C,
        [System.ComponentModel.Description("Servo"                     )] Servo             = 0x0D,
        [System.ComponentModel.Description("Pressure"                  )] Pressure          = 0x0E,
        [System.ComponentModel.Description("Compressor"                )] Compressor        = 0x0F,
        [System.ComponentModel.Description("Power LiIon"               )] PowerLiIon        = 0x10,
        [System.ComponentModel.Description("Power Nimh"                )] PowerNimh         = 0x11,
        [System.ComponentModel.Description("Motor Pressure"            )] MotorPressure     = 0x12,
        [System.ComponentModel.Description("Eye"                       )] Eye               = 0x13,
        [System.ComponentModel.Description("Diff Pressure"             )] DiffPressure      = 0x14,
        [System.ComponentModel.Description("Gpio Small"                )] GpioSmall         = 0x15,
        [System.ComponentModel.Description("Pulse Small"               )] PulseSmall        = 0x16,
        [System.ComponentModel.Description("Single Lx Valve"           )] SingleLxValve     = 0x17,
        [System.ComponentModel.Description("Resusci Power"             )] ResusciPower      = 0x18,
        [System.ComponentModel.Description("Dual X Valve"              )] DualXValve        = 0x19,
        [System.ComponentModel.Description("Disc Pump"                 )] DiscPump          = 0x1A,
        [System.ComponentModel.Description("Diff Pressure 6Kpa"        )] DiffPressure6Kpa  = 0x1B,
        [System.ComponentModel.Description("Audio Ausc"                )] AudioAusc         = 0x1C,
        [System.ComponentModel.Description("Gpio 8 Pin"                )] Gpio8Pin          = 0x1D,
        [System.ComponentModel.Description("Stepper Motor Opto"        )] StepperMotorOpto  = 0x1E,
        [System.ComponentModel.Description("Dev Board Stm 32F072"      )] DevBoardSTM32F072 = 0x1F,
        [System.ComponentModel.Description("Quad Valve"                )] QuadValve         = 0x20,
        [System.ComponentModel.Description("Pulse 2Ch"                 )] Pulse2Ch          = 0x21,
        [System.ComponentModel.Description("Valve Board"               )] ValveBoard        = 0x22,
        [System.ComponentModel.Description("Audio Ausc 6Ch"            )] AudioAusc6Ch      = 0x23,
        [System.ComponentModel.Description("Ecg Loadbox"               )] EcgLoadbox        = 0x24,
        [System.ComponentModel.Description("Disc Pump 2"               )] DiscPump2         = 0x25,
        [System.ComponentModel.Description("Dev Board STM32L431"       )] DevBoardSTM32L431 = 0x26,
        [System.ComponentModel.Description("Pulse 2Ch Small"           )] Pulse2ChSmall     = 0x27,
        [System.ComponentModel.Description("Audio Ausc 2Ch L4"         )] AudioAusc2ChL4    = 0x28,
        [System.ComponentModel.Description("Pulse L4"                  )] PulseL4           = 0x29,
        [System.ComponentModel.Description("Ra Interface L4"           )] RaInterfaceL4     = 0x2A,
        [System.ComponentModel.Description("Spo2"                      )] Spo2              = 0x2B,
        /// <summary>
        /// Last and highest code, 0x2C. Adding a board type after it needs a comma on this line,
        /// and taking 0x2D keeps the range gapless.
        /// </summary>
        [System.ComponentModel.Description("Nibp Korotkoff"            )] NibpKorotkoff     = 0x2C

        // ReSharper restore BadControlBracesIndent
    }
}
