/*
 * Covers the eight argument-free HFP call-control commands with one class. The constructor accepts
 * only those eight command values and stores the chosen one in m_cmd. It throws
 * ArgumentOutOfRangeException for any other value, so no instance exists for an unsupported
 * command. SendCommand later switches on m_cmd to pick the matching native import, traces the
 * status and returns HandleResponse's result for it.
 */
using System;

namespace iBTProfile
{
    /// <summary>
    ///     Class implementing:
    ///     #IBT_PROFILE_HFP_CONNECT
    ///     #IBT_PROFILE_HFP_DISCONNECT
    ///     #IBT_PROFILE_HFP_REDIAL
    ///     #IBT_PROFILE_HFP_ACCEPTCALL
    ///     #IBT_PROFILE_HFP_HANGUP
    ///     #IBT_PROFILE_HFP_MERGE
    ///     #IBT_PROFILE_HFP_HOLDCALL
    ///     #IBT_PROFILE_HFP_REMOVE_SELF_FROM_CONFERENCE
    /// </summary>
    class SdkCommandHfp : iBtAudioSdkCommand
    {
        public SdkCommandHfp(EiBtAudioSdkCommands sdkHfpCommand)
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            // The listed cases fall through to one assignment. A new command needs a case here and
            // a matching case in SendCommand, or SendCommand will report IBT_SDK_ERR_UNDEFINED for
            // it.
            switch (sdkHfpCommand)
            {
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_CONNECT:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_DISCONNECT:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_REDIAL:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_ACCEPTCALL:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_MERGE:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_HOLDCALL:
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_REMOVE_SELF_FROM_CONFERENCE:
                    m_cmd = sdkHfpCommand;
                    break;

                default:
                    {
                        // Thrown before m_cmd is set and before the exit trace runs, so a rejected
                        // command yields no object and no matching exit trace.
                        throw new ArgumentOutOfRangeException("Unsupported Hfp command, Cmd=" + sdkHfpCommand);
                    }
            }
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            EiBtSdkError returnStatus;

            // m_cmd was checked by the constructor, so each case here corresponds to one of the
            // accepted values.
            switch (m_cmd)
            {
                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_CONNECT:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpConnect();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_DISCONNECT:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpDisconnect();
                    break;

				case EiBtAudioSdkCommands.IBT_PROFILE_HFP_REDIAL:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpRedial();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_ACCEPTCALL:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpAcceptCall();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpHangup();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_MERGE:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpMerge();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_HOLDCALL:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpHoldCall();
                    break;

                case EiBtAudioSdkCommands.IBT_PROFILE_HFP_REMOVE_SELF_FROM_CONFERENCE:
                    returnStatus = iBtAudioSdkImports.iBTProfileHfpRemoveSelfFromConference();
                    break;

                default:
                    // Reached only if m_cmd holds a value outside the eight. No native call is
                    // made, and the undefined error still goes through HandleResponse.
                    returnStatus = EiBtSdkError.IBT_SDK_ERR_UNDEFINED;
                    break;
            }

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnStatus);

            return HandleResponse(returnStatus);
        }
    }
}
