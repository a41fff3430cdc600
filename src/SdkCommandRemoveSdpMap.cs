/*
 * Removes the MAP SDP record through a native call that takes no arguments. The constructor only
 * sets the command id, and SendCommand returns HandleResponse's result for the native status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_REMOVE_SDP_MAP command
    /// </summary>
	class SdkCommandRemoveSdpMap : iBtAudioSdkCommand
	{
        public SdkCommandRemoveSdpMap() : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_REMOVE_SDP_MAP;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);
            // Unlike the add command, no channel, geop or feature values are passed.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileRemoveMapSdpRecord();
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP, "Result = " + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
