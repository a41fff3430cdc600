/*
 * Wraps MAP operations as command objects that run in two steps. Each constructor only stores its
 * arguments and sets m_cmd. SendCommand later passes the stored values to the matching
 * iBtAudioSdkImports call, traces the entry and the raw result, and returns whatever
 * HandleResponse decides for that error code. Because no native call happens during construction,
 * argument problems surface only when SendCommand runs. Several commands pass a string along with
 * its .NET character count as a uint length.
 */
using System;

namespace iBTProfile
{
    /// <summary>
    /// Holds the values for one get-message request. They are kept as given and forwarded unchanged
    /// when the command is sent, with the attachment and charset flags passed as single bytes.
    /// </summary>
    internal class SdkCommandMapGetMessage : iBtAudioSdkCommand
    {
        private string messageHandle;

        private byte fileAttachment;

        private byte charset;

        public iBTSdkMsgData Message { get; internal set;}

        public SdkCommandMapGetMessage(string messageHandle, byte fileAttachment, byte Charset) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            this.messageHandle = messageHandle;
            this.fileAttachment = fileAttachment;
            this.charset = Charset;
            
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetMessage;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }
                
        /// <summary>
        /// The handle's character count is computed at send time and cast to uint, so a handle of
        /// "ABC" is sent with length 3. A null messageHandle throws NullReferenceException at
        /// .Length before the import is called.
        /// </summary>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            //Send Command
            EiBtSdkError Result =  iBtAudioSdkImports.iBTProfileMapGetMessage(messageHandle,(uint) messageHandle.Length, fileAttachment, charset);

            
            // The trace records the raw SDK error code before HandleResponse interprets it, so the
            // log shows what the import actually returned.
            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }

    internal class SdkCommandMapDeleteMessage : iBtAudioSdkCommand
    {
        private string messageHandle;

        public SdkCommandMapDeleteMessage(string messageHandle) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            this.messageHandle = messageHandle;

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_MAP_DeleteMessage;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }

        /// <summary>
        /// Unlike the get-message and set-status commands, delete passes only the handle string,
        /// with no separate length argument.
        /// </summary>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            //Send Command
            EiBtSdkError Result = iBtAudioSdkImports.iBTProfileMapDeleteMessage(messageHandle);


            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }

    internal class SdkCommandMapSetMessageStatus : iBtAudioSdkCommand
    {
        private string messageHandle;

        private byte StatusIndicator;

        private byte StatusValue;
        /// <summary>
        /// The indicator and value bytes are stored exactly as given; this class applies no range
        /// check to either of them.
        /// </summary>
        public SdkCommandMapSetMessageStatus(string messageHandle, byte StatusIndicator, byte StatusValue) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            this.messageHandle = messageHandle;
            this.StatusIndicator = StatusIndicator;
            this.StatusValue = StatusValue;

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_MAP_SetMessageStatus;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }

        /// <summary>
        /// The length is taken from messageHandle when the command is sent, as in the get-message
        /// command, so an empty handle goes out with length 0.
        /// </summary>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            //Send Command
            EiBtSdkError Result = iBtAudioSdkImports.iBTProfileMapSetMessageStatus(messageHandle, (uint)messageHandle.Length, StatusIndicator, StatusValue);


            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }

    internal class SdkCommandMapSendMessage : iBtAudioSdkCommand
    {
        private string m_msg;

        private uint m_lenght;
        public SdkCommandMapSendMessage(string msg, uint Length) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            // Store Data
            this.m_msg = msg;
            this.m_lenght = Length;

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_MAP_SendMessage;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }

        /// <summary>
        /// The length passed to the import is recomputed from m_msg here rather than taken from a
        /// stored value, so "hello" is sent with length 5 regardless of what the constructor
        /// received.
        /// </summary>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            //Send Command
            EiBtSdkError Result = iBtAudioSdkImports.iBTProfileMapSendMessage(m_msg, (uint)m_msg.Length);


            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }

    }

    internal class SdkCommandMapSetFolder : iBtAudioSdkCommand
    {
        private string m_msg;
        /// <summary>
        /// The import receives this flag as a byte cast, so only enum values from 0 to 255 arrive
        /// unchanged.
        /// </summary>
        private EiBtSdkMapFolderFlag m_flag;

        public SdkCommandMapSetFolder(EiBtSdkMapFolderFlag flag, string msg) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            // Store Data
            this.m_flag = flag;
            this.m_msg = msg;
            
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_MAP_SETFOLDER;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }

        /// <summary>
        /// The folder flag is cast to byte, and the name is sent with its character count. A null
        /// name throws at .Length before any native call.
        /// </summary>
        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            //Send Command
            EiBtSdkError Result = iBtAudioSdkImports.iBTProfileMapSetFolder((byte)m_flag, m_msg, (uint)m_msg.Length);


            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }

    /// <summary>
    /// Covers every MAP operation that takes no arguments. The caller chooses the operation by
    /// passing its command code, and that code is stored in m_cmd for SendCommand to switch on.
    /// </summary>
    internal class SdkCommandMap : iBtAudioSdkCommand
    {
        public SdkCommandMap(EiBtAudioSdkCommands sdkMapCommand) : base()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            this.m_cmd = sdkMapCommand;

            iBtAudioSdk.DebugTrace.Exit(String.Empty, TRACE_SDK_CMD_ERR_MAP);
        }

        public override bool SendCommand()
        {
            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_CMD_ERR_MAP);

            EiBtSdkError Result;
            // Each recognised code maps to exactly one argument-less import, and the result of
            // that import becomes Result.
            switch (m_cmd)
            {
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_CONNECT:
                    Result = iBtAudioSdkImports.iBTProfileMapConnect();
                    break;
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_DISCONNECT:
                    Result = iBtAudioSdkImports.iBTProfileMapDisconnect();
                    break;
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_ABORT:
                    Result = iBtAudioSdkImports.iBTProfileMapAbort();
                    break;
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_UPDATEINBOX:
                    Result = iBtAudioSdkImports.iBTProfileMapUpdateInbox();
                    break;
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetMessagesList:
                    Result = iBtAudioSdkImports.iBTProfileMapGetMessagesList();
                    break;
                case EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetFolderListing:
                    Result = iBtAudioSdkImports.iBTProfileMapGetFolderListing();
                    break;
                default:
                    // A code outside the six cases, such as IBT_PROFILE_MAP_SendMessage given to
                    // this class, makes no native call. It yields IBT_SDK_ERR_UNDEFINED, which
                    // HandleResponse then handles like any other error.
                    Result = EiBtSdkError.IBT_SDK_ERR_UNDEFINED;
                    break;
            }

            // The trace logs either the import's result or the undefined error from the default
            // case, so both outcomes show up the same way in the log.
            iBtAudioSdk.DebugTrace.Exit("Result=" + Result, TRACE_SDK_CMD_ERR_MAP);

            //Process result now : give error to user or register command
            return HandleResponse(Result);
        }
    }
}
