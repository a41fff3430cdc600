/*
 * Adds an HFP SDP record through the native layer. The constructor stores the channel number and
 * supported-feature bits, and SendCommand passes both to the native import and returns
 * HandleResponse's result for the status.
 */
using System;

namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_ADD_SDP_HFP command
    /// </summary>
    class SdkCommandAddSdpHfp : iBtAudioSdkCommand
    {
        private byte channelNumber;
        private ushort supportedFeatures;

        public SdkCommandAddSdpHfp(byte channelNumber, UInt16 supportedFeatures) : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);

            this.channelNumber = channelNumber;
            this.supportedFeatures = supportedFeatures;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_ADD_SDP_HFP;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);
            // Values are passed exactly as given to the constructor, with no range check on the
            // channel or feature bits here.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileAddHfpSdpRecord(channelNumber,supportedFeatures);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP, "Result = " + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
