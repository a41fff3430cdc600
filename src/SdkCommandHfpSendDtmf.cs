/*
 * Sends DTMF tones. The constructor stores the digit string, and SendCommand passes it with its
 * character count to the native import and returns HandleResponse's result for the status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_SENDDTMF command
    /// </summary>
    class SdkCommandHfpSendDtmf : iBtAudioSdkCommand
    {
        string m_dtmfChars;

        public SdkCommandHfpSendDtmf(string Digits)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_dtmfChars = Digits;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_SENDDTMF;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            // The count is the string's character count, so "12#" gives 3. A null string throws
            // NullReferenceException before the native call.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileHfpSendDTMF(m_dtmfChars,(uint)m_dtmfChars.Length);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnStatus);

            return HandleResponse(returnStatus);

        }

    }
}
