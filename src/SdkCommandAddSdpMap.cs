/*
 * Adds a MAP SDP record through the native layer. The constructor stores a channel number, a
 * 16-bit geop value and 32-bit supported-feature bits, and SendCommand passes the three in that
 * order to the native import, returning HandleResponse's result for its status.
 */
using System;

namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_ADD_SDP_MAP command
    /// </summary>
	class SdkCommandAddSdpMap : iBtAudioSdkCommand
	{
        private byte channelNumber;
        private ushort geop;
        private UInt32 supportedFeatures;

        public SdkCommandAddSdpMap(byte channelNumber, UInt16 geop, UInt32 supportedFeatures) : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);

            this.channelNumber = channelNumber;
            this.geop = geop;
            this.supportedFeatures = supportedFeatures;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_ADD_SDP_MAP;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_SDP);
            // None of the three stored values is validated here; the native status is the only
            // check.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileAddMapSdpRecord(channelNumber, geop, supportedFeatures);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_SDP, "Result = " + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
