/*
 * Creates or removes the HFP audio channel under a single command id. The constructor stores a
 * flag, and SendCommand calls the native create import when it is true and the remove import when
 * it is false, passing the status to HandleResponse.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_CREATEAUDIOCHANNEL command
    /// </summary>
    class SdkCommandHfpCreateAudioChannel : iBtAudioSdkCommand
    {
        /// <summary>
        /// True selects creation and false selects removal; m_cmd holds the same CREATEAUDIOCHANNEL
        /// value in both cases.
        /// </summary>
        bool m_createAudioChannel;

        public SdkCommandHfpCreateAudioChannel(bool create)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_createAudioChannel = create;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_CREATEAUDIOCHANNEL;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            EiBtSdkError returnStatus;

            if (m_createAudioChannel)
            {
                returnStatus = iBtAudioSdkImports.iBTProfileHfpCreateAudioChannel();
            }
            else
            {
                returnStatus = iBtAudioSdkImports.iBTProfileHfpRemoveAudioChannel();
            }
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
