/*
 * Declares interop layouts for MAP client requests and their application parameters, along with a
 * counted profile list. It also declares the event codes reported for HFP hands-free and MAP
 * client commands. Pointer fields are plain IntPtr, so the caller must marshal what they point to.
 */
using System;
using System.Runtime.InteropServices;

namespace iBTProfile
{
  
    public struct iBTSdkPrf_MAPMCE_REQUEST
    {
        public IntPtr name;
        public IntPtr body;
        public IntPtr MceParams;
        public byte pathFlags;
    }
    public struct iBTSdkPrf_MAPMCE_HEADER
    {
        /// <summary>
        /// LPStr marshals value as a pointer to a null-terminated ANSI string; length is a separate
        /// field and is not set by the marshaller.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string value;
        public ushort length;
    }

    /// <summary>
    /// Under the default sequential layout, field order and widths fix the native layout, so
    /// reordering or resizing a field changes what native code reads.
    /// </summary>
    public struct iBTSdkPrf_MAPMCE_PARAMS
    {
        public uint parameterMask;
        public ushort maxListCount;
        public ushort startOffset;
        public ushort folderListingSize;
        public ushort messagesListingSize;
        public uint applParamFlag;
        public iBTSdkPrf_MAPMCE_HEADER filterPeriodBegin;
        public iBTSdkPrf_MAPMCE_HEADER filterPeriodEnd;
        public iBTSdkPrf_MAPMCE_HEADER filterRecipient;
        public iBTSdkPrf_MAPMCE_HEADER filterOriginator;
        public iBTSdkPrf_MAPMCE_HEADER mseTime;
        public byte filterMessageType;
        public byte filterReadStatus;
        public byte filterPriority;
        public byte attachment;
        public byte transparent;
        public byte retry;
        public byte newMessage;
        public byte notificationStatus;
        public byte masInstanceId;
        public byte subjectLength;
        public byte charset;
        public byte fractionRequest;
        public byte fractionDeliver;
        public byte statusIndicator;
        public byte statusValue;
    }

    public struct iBTSdkPrfList
    {
        /// <summary>
        /// number counts the entries that prf points to.
        /// </summary>
        public UInt32 number;
        public IntPtr prf;
    };

    /// <summary>
    /// Listed in the same order as the HFP commands in EiBtAudioSdkCommands, but numbered from 0,
    /// whereas IBT_PROFILE_HFP_CONNECT is 10; casting between the two is off by 10.
    /// </summary>
    public enum EiBtSdkHfpEventCode
    {
        HFP_HF_CONNECT = 0x00,
        HFP_HF_DISCONNECT,
        HFP_HF_DIAL,
        HFP_HF_REDIAL,
        HFP_HF_MEMORY_DIAL,
        HFP_HF_ACCEPT_CALL,
        HFP_HF_HANGUP,
        HFP_HF_MERGE,
        HFP_HF_HOLD_CALL,
        HFP_HF_SEND_DTMF,
        HFP_HF_CREATE_AUDIO_CHANNEL,
        HFP_HF_REMOVE_AUDIO_CHANNEL,
        HFP_HF_QUERY_LIST_CURRENT_CALLS,
        HFP_HF_INDEXED_CALL_RELEASE,
        HFP_HF_PRIVATE_CONSULTATION,
        HFP_HF_REMOVE_SELF_FROM_CONFERENCE
    };

    /// <summary>
    /// The order differs from the MAP command list (SET_FOLDER is 5 here, but SETFOLDER is the
    /// fourth MAP command), and SET_NTF_REGISTRATION and PUSH_MESSAGE have no command, so match
    /// codes by name.
    /// </summary>
    public enum EiBtSdkMapEventCode
    {
        MAP_MCE_CONNECT = 0x00,
        MAP_MCE_DISCONNECT,
        MAP_MCE_UPDATE_INBOX,
        MAP_MCE_GET_MESSAGE_LIST,
        MAP_MCE_GET_FOLDER_LISTING,
        MAP_MCE_SET_FOLDER,
        MAP_MCE_SET_NTF_REGISTRATION,
        MAP_MCE_DELETE_MESSAGE,
        MAP_MCE_SET_MESSAGE_STATUS,
        MAP_MCE_GET_MESSAGE,
        MAP_MCE_ABORT,
        MAP_MCE_PUSH_MESSAGE
    };

}
