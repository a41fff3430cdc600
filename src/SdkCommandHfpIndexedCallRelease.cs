/*
 * Releases one call chosen by index. The constructor stores the index, and SendCommand forwards it
 * to the native indexed-release import and returns HandleResponse's result for the status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_INDEXED_CALL_RELEASE command
    /// </summary>
    class SdkCommandHfpIndexedCallRelease : iBtAudioSdkCommand
    {
        /// <summary>
        /// Any uint is accepted. Only the native status reports whether an index names an existing
        /// call.
        /// </summary>
        uint m_callReleaseIndex;

        public SdkCommandHfpIndexedCallRelease(uint callReleaseIndex)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_callReleaseIndex = callReleaseIndex;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_INDEXED_CALL_RELEASE;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileHfpIndexedCallRelease(m_callReleaseIndex);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
