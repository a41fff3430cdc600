using System;
using System.Linq;

namespace iBTProfile
{
    #region EIBT_SDK_PROFILE_TYPES
    /// <summary>
    /// The values are the 16-bit Bluetooth service class UUIDs, and they travel as uint in the
    /// interop structures.
    /// </summary>
    public enum EiBtProfileType : uint
    {
        A2DP_AUDIO_SOURCE_PRFTYPE = 0x110A,
        A2DP_AUDIO_SINK_PRFTYPE = 0x110B,
        AVRCP_REMOTE_CONTROL_TG_PRFTYPE = 0x110C,
        AVRCP_REMOTE_CONTROL_PRFTYPE = 0x110E,
        AVRCP_REMOTE_CONTROL_CT_PRFTYPE = 0x110F,
        /// <summary>
        /// This is 0x11, not the 0x11xx form that the other members use.
        /// </summary>
        HIDP_PROFTYPE = 0x11,
        HFP_HANDS_FREE_PRFTYPE = 0x111E,
        HFP_AUDIO_GATEWAY_PRFTYPE = 0x111F,
        MAP_MESSAGE_ACCESS_SERVER = 0x1132,
        MAP_MESSAGE_ACCESS_NOTIFICATION_SERVER = 0x1133,
        MAP_MESSAGE_ACCESS_PRFTYPE = 0x1134,
        GATT_GENERIC_ACCESS_PRFTYPE = 0x1800,
        GATT_GENERIC_ATTRIBUTE_PRFTYPE = 0x1801,

    };
    #endregion //EIBT_SDK_PROFILE_TYPES

    #region EIBT_SDK_COMMANDS
    /// <summary>
    /// Members after IBT_PROFILE_GET_VERSION are numbered implicitly, so inserting or reordering
    /// any of them shifts every later code that the native side receives.
    /// </summary>
    public enum EiBtAudioSdkCommands
    {
        //
        // Public command list
        //
        IBT_PROFILE_GET_VERSION = 0,    // Param : uint -- Version , Return  SDK_Version
        IBT_PROFILE_GET_DEVICE,         // Param : uint -- Device Event Flags , Return  Ptr to Devices Structure

        //
        // Profile Instance Functions
        //
        IBT_PROFILE_PRF_INST_GET,       // Param :  NO param	Reserve a profile on a device from the profile list, Ref Counted
        IBT_PROFILE_PRF_INST_LST,       // Param: :  NO param   Retrieve the Current profile Status list on a device.  Call receives event
        IBT_PROFILE_PRF_INST_CMD,
        IBT_PROFILE_PRF_INST_REL,       // Param : NO Param : Release a reserved profile.  On the last Release, Profile will be disconnected
        IBT_PROFILE_ADD_SDP_HFP,        // Param : NO Param : Advertise an HFP profile; Host will create an SDP record
        IBT_PROFILE_ADD_SDP_MAP,        // Param : NO Param : Advertise an MAP profile; Host will create an SDP record
        IBT_PROFILE_REMOVE_SDP_HFP,     // Param : NO Param : Remove an SDP record for HFP profile
        IBT_PROFILE_REMOVE_SDP_MAP,     // Param : NO Param : Remove an SDP record for MAP profile
        IBT_PROFILE_HFP_CONNECT,
        IBT_PROFILE_HFP_DISCONNECT,
        IBT_PROFILE_HFP_DIAL,
        IBT_PROFILE_HFP_REDIAL,
        IBT_PROFILE_HFP_MEMORYDIAL,
        IBT_PROFILE_HFP_ACCEPTCALL,
        IBT_PROFILE_HFP_HANGUP,
        IBT_PROFILE_HFP_MERGE,
        IBT_PROFILE_HFP_HOLDCALL,
        IBT_PROFILE_HFP_SENDDTMF,
        IBT_PROFILE_HFP_CREATEAUDIOCHANNEL,
        IBT_PROFILE_HFP_REMOVEAUDIOCHANNEL,
        IBT_PROFILE_HFP_QUERY_LIST_CURRENT_CALLS,
        IBT_PROFILE_HFP_INDEXED_CALL_RELEASE,
        IBT_PROFILE_HFP_PRIVATE_CONSULTATION,
        IBT_PROFILE_HFP_REMOVE_SELF_FROM_CONFERENCE,


        //
        // MAP Profile Instance Commands
        //
        IBT_PROFILE_MAP_CONNECT,        // Param : NO Param
        IBT_PROFILE_MAP_DISCONNECT,     // Param : NO Param
        IBT_PROFILE_MAP_UPDATEINBOX,
        IBT_PROFILE_MAP_SETFOLDER,
        IBT_PROFILE_MAP_GetFolderListing,
        IBT_PROFILE_MAP_GetMessagesList,        
        IBT_PROFILE_MAP_GetMessage,
        IBT_PROFILE_MAP_DeleteMessage,
        IBT_PROFILE_MAP_SetMessageStatus,
        IBT_PROFILE_MAP_SendMessage,
        IBT_PROFILE_MAP_ABORT,

        IBT_PROFILE_QUIT,
        IBT_SDK_INIT,
        IBT_SDK_UNINIT,
        IBT_SDK_NO_MINOR,
        IBT_SDK_TEST,
        /// <summary>
        /// This is set to the largest int so that it sits clear of the implicitly numbered range.
        /// </summary>
        NONE = 0x7FFFFFFF
    };

    #endregion //EIBT_SDK_COMMANDS

    #region EIBT_SDK_EVENT_MAJOR

    /// <summary>
    /// Each major type names the iBTSdkEvent union member that is valid for it, as the trailing
    /// comments show.
    /// </summary>
    public enum EiBtSdkMajorEventType
    {
        EVENT_DEBUG = 0x40000001,     // iBTSdkEvtDebug
        EVENT_DEV = 0x40000002,     // iBTSdkEvtDevEvt
        EVENT_PRFINST = 0x40000003,     // iBTSdkEvtPrfInstEvt
        EVENT_PRFINSTREL = 0x40000004,     // iBTSdkEvtPrfInstRel
    };
    #endregion //EIBT_SDK_EVENT_MAJOR

    #region EIBT_SDK_EVENTS
    /// <summary>
    /// The A2DP codes start at 0 and the AVRCP codes restart at 0x14, so each profile keeps its own
    /// numeric block; new A2DP members must stay below 0x14.
    /// </summary>
    public enum EiBtSdkEventCode
    {
        //
        // A2DP_SINK Minor Events
        //
        A2DP_SINK_EVENT_NONE = 0x00,
        A2DP_SINK_DISCONNECTED,
        A2DP_SINK_CONNECTED,
        A2DP_SINK_STREAM_STOPED,
        A2DP_SINK_STREAM_STARTED,

        //
        // AVRCPCT Events
        //
        AVRCP_CT_EVENT_NONE = 0x14,
        AVRCP_CT_STATUS_CONNECTED,
        AVRCP_CT_STATUS_DISCONNECTED,
        AVRCP_CT_METADATA_CHANGE,
        AVRCP_CT_PLAYBACK_STATUS,
    };

    /// <summary>
    /// MAP_MCE_STRING is set explicitly to 3 and shares its value with
    /// A2DP_DEVICE_NAME_UNICODE_STR, so the value alone does not identify the member; the profile
    /// decides which one applies.
    /// </summary>
    public enum EiBtSdkEventDataType
    {
        //
        // A2DP Data Types
        //
        A2DP_NO_DATA = 0x00,
        A2DP_DATA_PROFILE_STATUS,
        A2DP_DATA_CODEC_TYPE,
        A2DP_DEVICE_NAME_UNICODE_STR,

        //
        // AVRCP_CT Data Types
        //
        AVRCP_NO_DATA = 0x14,
        AVRCP_DATA_PROFILE_STATUS,
        AVRCP_DATA_VOLUME,
        AVRCP_DATA_METADATA,
        AVRCP_DATA_PLAYBACK_STATUS,

        MAP_MCE_STRING = 3,
    };

    #endregion //EIBT_SDK_EVENTS

    #region EIBT_SDK_DEVICE_EVENT
    public enum EiBtSdkDeviceEvent
    {
        IBT_SDK_DEV_EVT_NONE = 0x00,        // Invalid
        IBT_SDK_DEV_EVT_ADDED,              // Add
        IBT_SDK_DEV_EVT_REMOVED,            // Remove
        IBT_SDK_DEV_EVT_PROFILE_ADDED,      // Profile Added
        IBT_SDK_DEV_EVT_PROFILE_REMOVED,    // Profile Removed
        IBT_SDK_DEV_EVT_UNDEFINED,          // Undefined
        /// <summary>
        /// MAX is a sentinel, one past the last real event.
        /// </summary>
        IBT_SDK_DEV_EVT_MAX                 // Max
    };
    #endregion //EIBT_SDK_DEVICE_EVENT

    #region EIBT_SDK_DEBUG_EVNT_TYPE
    public enum EiBtSdkDebugEventType
    {
        IBT_SDK_DBG_EVT_NONE = 0x00,
        IBT_SDK_EVT_TRACE_PUBLIC,                   // Senario Debug Feature DataType : IBT_SDK_DBG_DATA_RESERVED
        IBT_SDK_DBG_EVT_SDK_CLIENT_CONNECTED,       // Senario Debug Feature DataType : IBT_SDK_DBG_DATA_RESERVED
        IBT_SDK_DBG_EVT_SDK_CLIENT_DISCONNECTED,    // Senario Debug Feature DataType : IBT_SDK_DBG_DATA_RESERVED
        /// <summary>
        /// Everything from 0x1000 up is held back, and the implicitly numbered members must stay
        /// below it.
        /// </summary>
        IBT_SDK_DBG_EVT_RESERVED = 0x1000
    };
    #endregion //EIBT_SDK_DEBUG_EVNT_TYPE

    #region EIBT_SDKDEBUG_DATA_TYPE
    public enum EiBtSdkDebugDataType
    {
        IBT_SDK_DBG_DATA_NONE = 0x00,
        IBT_SDK_DBG_LOOPBACK_BYTEBUFFER,                // Senario Debug Feature  DataType : IBT_SDK_DBG_LOOPBACK
        IBT_SDK_DBG_DATA_PUBLIC_TRACE_STRING,           // Senario Debug Feature  DataType : IBT_SDK_DBG_LOOPBACK
        IBT_SDK_DBG_DATA_RESERVED = 0x1000
    } ;
    #endregion //EIBT_SDKDEBUG_DATA_TYPE

    #region IBT_SDK_ERR
    /// <summary>
    /// These numbers are returned across the interop boundary, so the order is part of the
    /// contract.
    /// </summary>
    public enum EiBtSdkError
    {
        IBT_SDK_ERR_NONE = 0,
        IBT_SDK_ERR_UNDEFINED,
        IBT_SDK_ERR_INIT_FAIL,
        IBT_SDK_ERR_CLOSE_FAIL,
        IBT_SDK_ERR_SDK_NOT_RDY,
        IBT_SDK_VER_MISMATCH,
        IBT_SDK_INVALID_MSG,
        IBT_SDK_ERR_UNKNOWN_MSG_ID,
        IBT_SDK_ERR_UNKNOWN_PARM,
        IBT_SDK_ERR_BAD_PARM,
        IBT_SDK_ERR_NOT_IMPLEMENTED,
        IBT_SDK_ERR_QUEUE_FULL,
        IBT_SDK_ERR_UNKNOWN_DEV,
        IBT_SDK_ERR_DEV_EXITS,
        IBT_SDK_ERR_DEV_NOT_RDY,
        IBT_SDK_ERR_BAD_PRF_ID,
        IBT_SDK_ERR_PRF_NA,
        IBT_SDK_ERR_PRF_EXITS,
        IBT_SDK_ERR_PRF_NOT_RESERVED,
        IBT_SDK_ERR_PRF_RESERVED,
        IBT_SDK_ERR_INVALID_PRF_COMMAND,
        /// <summary>
        /// Any new error must go before MAX so that MAX stays the count of errors.
        /// </summary>
        IBT_SDK_ERR_MAX,                // Always the Last Error
    };
    #endregion //IBT_SDK_ERR
}
