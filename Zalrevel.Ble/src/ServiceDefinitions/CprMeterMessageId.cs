/*
 * Numbers the one-byte message identifiers carried under the CPRM_BLE prefix. Every member below
 * 0x80 is a command and every member from 0x80 up is a response; the two at 0xC8 and 0xC9 still
 * have COMMAND in their names. A response code is its command code OR 0x80, so the low seven bits
 * name the operation and the top bit the direction: battery level is 0x0C as a command and 0x8C as
 * a response.
 */
namespace Zalrevel.Ble.ServiceDefinitions
{
    /// <summary>
    /// CPRM_BLE_COMMAND_UNKNOWN is 0x00, the default of the type, and has no response partner
    /// because 0x80 is unnamed.
    /// </summary>
    public enum CprMeterMessageId : byte
    {
        // ReSharper disable BadControlBracesIndent

        CPRM_BLE_COMMAND_UNKNOWN                     = 0x00,

        /// <summary>
        /// The LG commands fill 0x01 to 0x14 without gaps, each with a response 0x80 higher, up to
        /// 0x94.
        /// </summary>
        CPRM_BLE_COMMAND_LG_GET_EPISODE_LIST         = 0x01,
        CPRM_BLE_COMMAND_LG_GET_SUBDIR               = 0x02,
        CPRM_BLE_COMMAND_LG_GET_SINGLE_FILE          = 0x03,
        CPRM_BLE_COMMAND_LG_VALIDATE_EPISODE         = 0x04,
        CPRM_BLE_COMMAND_LG_ERASE_EPISODE            = 0x05,
        CPRM_BLE_COMMAND_LG_ERASE_ALL                = 0x06,
        CPRM_BLE_COMMAND_LG_GET_RTC_TIME             = 0x07,
        CPRM_BLE_COMMAND_LG_SET_RTC_TIME             = 0x08,
        CPRM_BLE_COMMAND_LG_SET_PACKETS_PER_INT      = 0x09,
        CPRM_BLE_COMMAND_LG_DELETE_BONDS             = 0x0A,
        CPRM_BLE_COMMAND_LG_SUPPRESS_RT              = 0x0B,
        CPRM_BLE_COMMAND_LG_GET_BATTERY_LEVEL        = 0x0C,
        CPRM_BLE_COMMAND_LG_GET_RTC_VALID            = 0x0D,
        CPRM_BLE_COMMAND_LG_GET_FILE_SYS_CORRUPT     = 0x0E,
        CPRM_BLE_COMMAND_LG_FORMAT_IF_CORRUPT        = 0x0F,
        CPRM_BLE_COMMAND_LG_RESET_CD_SEQ_BUF         = 0x10,
        CPRM_BLE_COMMAND_LG_RESET_CN_SEQ_BUF         = 0x11,
        CPRM_BLE_COMMAND_LG_GET_ALL_SUMMARY_FILES    = 0x12,
        CPRM_BLE_COMMAND_LG_GET_ALL_SUMMARY_FILES_EX = 0x13,
        CPRM_BLE_COMMAND_LG_SET_SUBDIR               = 0x14,

        /// <summary>
        /// The BL commands start at 0x18, leaving 0x15 to 0x17 unnamed.
        /// </summary>
        CPRM_BLE_COMMAND_BL_REQUEST                  = 0x18,
        CPRM_BLE_COMMAND_BL_PACKET                   = 0x19,
        CPRM_BLE_COMMAND_BL_NORDIC                   = 0x1A,
        CPRM_BLE_COMMAND_BL_LOOPTEST                 = 0x1B,

        /// <summary>
        /// The FT commands occupy 0x20 to 0x24 and are answered at 0xA0 to 0xA4.
        /// </summary>
        CPRM_BLE_COMMAND_FT_REQUEST_BLOCK            = 0x20,
        CPRM_BLE_COMMAND_FT_REQUEST_SUB_BLOCK        = 0x21,
        CPRM_BLE_COMMAND_FT_ABORT_TRANSFER           = 0x22,
        CPRM_BLE_COMMAND_FT_RE_REQUEST_BLOCK         = 0x23,
        CPRM_BLE_COMMAND_FT_RE_REQUEST_SUB_BLOCK     = 0x24,

        /// <summary>
        /// The DI group starts at 0x30, and its responses are 0xB0 to 0xB2.
        /// </summary>
        CPRM_BLE_COMMAND_DI_FIRMWARE_VERSION         = 0x30,
        CPRM_BLE_COMMAND_DI_SERIAL_NUMBER            = 0x31,
        CPRM_BLE_COMMAND_DI_MODEL_NUMBER             = 0x32,

        /// <summary>
        /// The CN commands 0x48 and 0x49 pair with the members at 0xC8 and 0xC9, whose names carry
        /// both COMMAND and RESPONSE.
        /// </summary>
        CPRM_BLE_COMMAND_CN_INCOMPLETE               = 0x48,
        CPRM_BLE_COMMAND_CN_COMPLETE                 = 0x49,

        /// <summary>
        /// The SC commands at 0x68 and 0x69 pair with 0xE8 and 0xE9, the highest codes in the type.
        /// </summary>
        CPRM_BLE_COMMAND_SC_SECURITY_CODE            = 0x68,
        CPRM_BLE_COMMAND_SC_RESET_SC_SEQ_BUF         = 0x69,

        /// <summary>
        /// Each response here equals its command with bit 0x80 set, e.g. 0x01 | 0x80 = 0x81.
        /// Clearing that bit maps a response back to its command.
        /// </summary>
        CPRM_BLE_RESPONSE_LG_GET_EPISODE_LIST         = 0x81,
        CPRM_BLE_RESPONSE_LG_GET_SUBDIR               = 0x82,
        CPRM_BLE_RESPONSE_LG_GET_SINGLE_FILE          = 0x83,
        CPRM_BLE_RESPONSE_LG_VALIDATE_EPISODE         = 0x84,
        CPRM_BLE_RESPONSE_LG_ERASE_EPISODE            = 0x85,
        CPRM_BLE_RESPONSE_LG_ERASE_ALL                = 0x86,
        CPRM_BLE_RESPONSE_LG_GET_RTC_TIME             = 0x87,
        CPRM_BLE_RESPONSE_LG_SET_RTC_TIME             = 0x88,
        CPRM_BLE_RESPONSE_LG_SET_PACKETS_PER_INT      = 0x89,
        CPRM_BLE_RESPONSE_LG_DELETE_BONDS             = 0x8A,
        CPRM_BLE_RESPONSE_LG_SUPPRESS_RT              = 0x8B,
        CPRM_BLE_RESPONSE_LG_GET_BATTERY_LEVEL        = 0x8C,
        CPRM_BLE_RESPONSE_LG_GET_RTC_VALID            = 0x8D,
        CPRM_BLE_RESPONSE_LG_GET_FILE_SYS_CORRUPT     = 0x8E,
        CPRM_BLE_RESPONSE_LG_FORMAT_IF_CORRUPT        = 0x8F,
        CPRM_BLE_RESPONSE_LG_RESET_CD_SEQ_BUF         = 0x90,
        CPRM_BLE_RESPONSE_LG_RESET_CN_SEQ_BUF         = 0x91,
        CPRM_BLE_RESPONSE_LG_GET_ALL_SUMMARY_FILES    = 0x92,
        CPRM_BLE_RESPONSE_LG_GET_ALL_SUMMARY_FILES_EX = 0x93,
        CPRM_BLE_RESPONSE_LG_SET_SUBDIR               = 0x94,

        CPRM_BLE_RESPONSE_BL_REQUEST                  = 0x98,
        CPRM_BLE_RESPONSE_BL_PACKET                   = 0x99,
        CPRM_BLE_RESPONSE_BL_NORDIC                   = 0x9A,
        CPRM_BLE_RESPONSE_BL_LOOPTEST                 = 0x9B,

        CPRM_BLE_RESPONSE_FT_REQUEST_BLOCK            = 0xA0,
        CPRM_BLE_RESPONSE_FT_REQUEST_SUB_BLOCK        = 0xA1,
        CPRM_BLE_RESPONSE_FT_ABORT_TRANSFER           = 0xA2,
        CPRM_BLE_RESPONSE_FT_RE_REQUEST_BLOCK         = 0xA3,
        CPRM_BLE_RESPONSE_FT_RE_REQUEST_SUB_BLOCK     = 0xA4,

        CPRM_BLE_RESPONSE_DI_FIRMWARE_VERSION         = 0xB0,
        CPRM_BLE_RESPONSE_DI_SERIAL_NUMBER            = 0xB1,
        CPRM_BLE_RESPONSE_DI_MODEL_NUMBER             = 0xB2,

        /// <summary>
        /// The CP group at 0xC0 to 0xC3 has no command partner, since 0x40 to 0x43 are unnamed.
        /// </summary>
        CPRM_BLE_RESPONSE_CP_WAVE                     = 0xC0,
        CPRM_BLE_RESPONSE_CP_EVENT                    = 0xC1,
        CPRM_BLE_RESPONSE_CP_RATE                     = 0xC2,
        CPRM_BLE_RESPONSE_CP_INACTIVITY               = 0xC3,

        CPRM_BLE_COMMAND_CN_INCOMPLETE_RESPONSE       = 0xC8,
        CPRM_BLE_COMMAND_CN_COMPLETE_RESPONSE         = 0xC9,

        /// <summary>
        /// The QS response 0xD0 and the QF responses 0xE0 to 0xE4 also lack command partners:
        /// clearing the top bit gives 0x50 or 0x60 to 0x64, none of which is named.
        /// </summary>
        CPRM_BLE_RESPONSE_QS_DATA                     = 0xD0,

        CPRM_BLE_RESPONSE_QF_INACTIVITY               = 0xE0,
        CPRM_BLE_RESPONSE_QF_INCOMP_RELEASE           = 0xE1,
        CPRM_BLE_RESPONSE_QF_COMP_SHALLOW             = 0xE2,
        CPRM_BLE_RESPONSE_QF_COMP_SLOW                = 0xE3,
        CPRM_BLE_RESPONSE_QF_COMP_FAST                = 0xE4,

        CPRM_BLE_RESPONSE_SC_SECURITY_CODE            = 0xE8,
        CPRM_BLE_RESPONSE_SC_RESET_SC_SEQ_BUF         = 0xE9

    // ReSharper restore BadControlBracesIndent
    }
}
