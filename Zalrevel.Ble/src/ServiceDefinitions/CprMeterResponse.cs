/*
 * Turns a generically parsed meter message into the typed response class that its ID names. A
 * caller fills a plain CprMeterResponse through FromByteArray and then calls ToCprMeterResponse.
 * That method picks a subclass by MessageId, creates it, and copies this message's bytes into it
 * through FromMessage. IDs in the two command ranges, and IDs with no case, produce
 * CprMeterResponseUnknown, so the result is never null. The subclasses add typed views over
 * Parameters and otherwise keep the base wire format.
 */
using Zalrevel.Helpers;

namespace Zalrevel.Ble.ServiceDefinitions
    {
    public class CprMeterResponse : CprMeterMessage
    {
        /// <summary>
        /// Copies by serializing the source and parsing the bytes into this fresh instance. The
        /// source's ID, sequence number and parameters therefore all carry over. Returning this
        /// lets each case create and fill a subclass in one expression.
        /// </summary>
        private CprMeterResponse FromMessage(CprMeterMessage message) {
            MessageContent = message.MessageContent;
            return this;
        }

        /// <summary>
        /// Range patterns compare the enum's underlying numeric values. Adding, removing or
        /// reordering enum members can therefore move IDs into or out of the ranges below and
        /// change which class a message becomes.
        /// </summary>
        public CprMeterResponse ToCprMeterResponse()
        {
            switch (MessageId)
            {
                // IDs from the get-episode-list command through the re-request-sub-block command,
                // inclusive, break out of the switch and fall to the unknown response.
                case >= CprMeterMessageId.CPRM_BLE_COMMAND_LG_GET_EPISODE_LIST and <= CprMeterMessageId.CPRM_BLE_COMMAND_FT_RE_REQUEST_SUB_BLOCK:
                // The second inclusive range does the same for the security command IDs. A command
                // echoed back by the meter is therefore never treated as a typed response.
                case >= CprMeterMessageId.CPRM_BLE_COMMAND_SC_SECURITY_CODE and <= CprMeterMessageId.CPRM_BLE_COMMAND_SC_RESET_SC_SEQ_BUF:
                    break;
                
                // Each response ID maps to exactly one subclass. The new instance receives this
                // message's full content, so its typed properties read the same parameter bytes.
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_EPISODE_LIST:
                    return new CprMeterResponseLogGetEpisodeList().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_SUBDIR:
                    return new CprMeterResponseLogGetSubdir().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_SINGLE_FILE:
                    return new CprMeterResponseLogGetSingleFile().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_VALIDATE_EPISODE:
                    return new CprMeterResponseLogValidateEpisode().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_ERASE_EPISODE:
                    return new CprMeterResponseLogEraseEpisode().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_ERASE_ALL:
                    return new CprMeterResponseLogEraseAll().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_RTC_TIME:
                    return new CprMeterResponseLogGetRtcTime().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_SET_RTC_TIME:
                    return new CprMeterResponseLogSetRtcTime().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_SET_PACKETS_PER_INT:
                    return new CprMeterResponseLogSetPacketsPerInt().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_DELETE_BONDS:
                    return new CprMeterResponseLogDeleteBonds().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_SUPPRESS_RT:
                    return new CprMeterResponseLogSuppressRt().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_BATTERY_LEVEL:
                    return new CprMeterResponseLogGetBatteryLevel().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_RTC_VALID:
                    return new CprMeterResponseLogGetRtcValid().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_FILE_SYS_CORRUPT:
                    return new CprMeterResponseLogGetFileSysCorrupt().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_FORMAT_IF_CORRUPT:
                    return new CprMeterResponseLogFormatIfCorrupt().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_RESET_CD_SEQ_BUF:
                    return new CprMeterResponseLogResetCdSeqBuf().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_RESET_CN_SEQ_BUF:
                    return new CprMeterResponseLogResetCnSeqBuf().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_ALL_SUMMARY_FILES:
                    return new CprMeterResponseLogGetAllSummaryFiles().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_GET_ALL_SUMMARY_FILES_EX:
                    return new CprMeterResponseLogGetAllSummaryFilesEx().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_LG_SET_SUBDIR:
                    return new CprMeterResponseLogSetSubdir().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_CP_WAVE:
                    return new CprMeterResponseRealTimeWave().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_CP_EVENT:
                    return new CprMeterResponseRealTimeEvent().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_CP_RATE:
                    return new CprMeterResponseRealTimeRate().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_CP_INACTIVITY:
                    return new CprMeterResponseRealTimeInactivity().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_BL_REQUEST:
                    return new CprMeterResponseBootloaderRequest().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_BL_PACKET:
                    return new CprMeterResponseBootloaderPacket().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_BL_NORDIC:
                    return new CprMeterResponseBootloaderNordic().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_BL_LOOPTEST:
                    return new CprMeterResponseBootloaderLooptest().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_DI_FIRMWARE_VERSION:
                    return new CprMeterResponseDeviceInformationFirmwareVersion().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_DI_SERIAL_NUMBER:
                    return new CprMeterResponseDeviceInformationSerialNumber().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_DI_MODEL_NUMBER:
                    return new CprMeterResponseDeviceInformationModelNumber().FromMessage(this);
                // These two IDs carry COMMAND names but map to debug-console response classes.
                // They must stay outside the command ranges above to keep that mapping.
                case CprMeterMessageId.CPRM_BLE_COMMAND_CN_INCOMPLETE_RESPONSE:
                    return new CprMeterResponseDebugConsoleIncomplete().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_COMMAND_CN_COMPLETE_RESPONSE:
                    return new CprMeterResponseDebugConsoleComplete().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_FT_REQUEST_BLOCK:
                    return new CprMeterResponseFileTransferRequestBlock().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_FT_REQUEST_SUB_BLOCK:
                    return new CprMeterResponseFileTransferRequestSubBlock().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_FT_ABORT_TRANSFER:
                    return new CprMeterResponseFileTransferAbortTransfer().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_FT_RE_REQUEST_BLOCK:
                    return new CprMeterResponseFileTransferReRequestBlock().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_FT_RE_REQUEST_SUB_BLOCK:
                    return new CprMeterResponseFileTransferReRequestSubBlock().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QS_DATA:
                    return new CprMeterResponseQcprSessionData().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QF_INACTIVITY:
                    return new CprMeterResponseQcprFeedbackInactivity().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QF_INCOMP_RELEASE:
                    return new CprMeterResponseQcprFeedbackIncompRelease().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QF_COMP_SHALLOW:
                    return new CprMeterResponseQcprFeedbackCompShallow().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QF_COMP_SLOW:
                    return new CprMeterResponseQcprFeedbackCompSlow().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_QF_COMP_FAST:
                    return new CprMeterResponseQcprFeedbackCompFast().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_SC_SECURITY_CODE:
                    return new CprMeterResponseSecuritySecurityCode().FromMessage(this);
                case CprMeterMessageId.CPRM_BLE_RESPONSE_SC_RESET_SC_SEQ_BUF:
                    return new CprMeterResponseSecurityResetScSeqBuf().FromMessage(this);
            }

            // The fallback catches both the command ranges and any byte value that has no case,
            // including values that match no enum member.
            return new CprMeterResponseUnknown().FromMessage(this);
        }
    }
}
