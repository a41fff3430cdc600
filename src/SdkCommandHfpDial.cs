/*
 * Dials a number through the native HFP import. The constructor stores the number string, and
 * SendCommand passes it with its character count and returns HandleResponse's result for the
 * status.
 */
namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_DIAL command
    /// </summary>
    class SdkCommandHfpDial : iBtAudioSdkCommand
    {
        string m_phoneNumber;

        public SdkCommandHfpDial(string phoneNumber)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_phoneNumber = phoneNumber;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_DIAL;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            // Length counts UTF-16 characters, so "12345" gives 5. A null number throws
            // NullReferenceException here, before any native call.
            EiBtSdkError returnStatus = iBtAudioSdkImports.iBTProfileHfpDial(m_phoneNumber, (uint)m_phoneNumber.Length);
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result = " + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
