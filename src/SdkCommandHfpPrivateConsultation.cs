using System;

namespace iBTProfile
{
    /// <summary>
    /// HFP Private Consultation SDK Command.
    /// </summary>
    internal class SdkCommandHfpPrivateConsultation : iBtAudioSdkCommand
    {
        /// <summary>
        /// Index of the call to consult privately with; stored at construction and passed unchanged
        /// to the native call when the command is sent.
        /// </summary>
        private uint m_Index;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public SdkCommandHfpPrivateConsultation(uint Index) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            this.m_Index = Index;

            // Identifies this command to the base class, so it must match the native call made in
            // SendCommand.
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_PRIVATE_CONSULTATION;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_HFP);
        }

        /// <summary>
        /// Send command to SDK ASYNCHRONOUSLY (or not if we have an issue).
        /// If success, register function to handle command response
        /// else let user decide what to do (return value).
        /// </summary>
        /// <returns>true if success</returns>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            //Send Command
            EiBtSdkError Result = iBtAudioSdkImports.iBTProfileHfpPrivateConsultation(m_Index);

            // The exit trace logs the native result before HandleResponse runs, so the log shows
            // the raw code even when handling fails.
            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_HFP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }
}
