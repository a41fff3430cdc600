/*
 * Removes the HFP SDP record through a native call that takes no arguments. The constructor only
 * sets the command id, and SendCommand returns HandleResponse's result for the native status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_REMOVE_SDP_HFP command
    /// </summary>
    class SdkCommandRemoveSdpHfp : iBtAudioSdkCommand
    {
        public SdkCommandRemoveSdpHfp() : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_REMOVE_SDP_HFP;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);
            // Unlike the add command, no channel or feature values are passed.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileRemoveHfpSdpRecord();
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP, "Result = " + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
