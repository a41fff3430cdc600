/*
 * Dials a stored memory entry by index. The constructor stores the index, and SendCommand forwards
 * it to the native memory-dial import and returns HandleResponse's result for the status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_MEMORYDIAL command
    /// </summary>
    class SdkCommandHfpMemoryDial : iBtAudioSdkCommand
    {
        /// <summary>
        /// Not range-checked here; an index with no stored entry is left for the native call to
        /// reject.
        /// </summary>
        uint m_memoryDialIndex;

        public SdkCommandHfpMemoryDial(uint memoryDialIndex)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_memoryDialIndex = memoryDialIndex;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_MEMORYDIAL;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileHfpMemoryDial(m_memoryDialIndex);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
