using System;
using System.Collections.Generic;
using System.Linq;

namespace iBTProfile
{
    public class iBtAudioSdk : iBTProfile.IiBtAudioSdk
    {
        public static Dictionary<EiBtAudioSdkCommands, String> Strings { get; private set; }

        #region Library Specific API version management

        public static uint API_VERSION = 1;

        protected static string TRACE_SDK = "iBtAudioSdk";
        protected static string TRACE_SDK_HFP = "iBtAudioSdk::Hfp";
        protected static string TRACE_SDK_MAP = "iBtAudioSdk::Map";
        protected static string TRACE_SDK_SDP = "iBtAudioSdk::Sdp";

        #endregion

        #region Library Specific Member

        iBtAudioSdkCommand m_init;

        public EiBtSdkError LastError { get; private set; }

        #endregion

        #region Helper methods
        static String[] IBT_PROFILE_STR = new String[]{
                                   "Get Version",
                           "Get Device List",
                           "Reserve Device Profile",
                           "Get Device Profile List",
                           "Send Device Profile Command",
                           "Release Device Profile",
                           "Add HFP HF SDP Record",
                           "Add MAP MCE SDP Record",
                           "Remove HFP HF SDP Record",
                           "Remove MAP MCE SDP Record",
                           "HFP Connect",
                           "HFP Disconnect",
                           "HFP Dial",
                           "HFP Redial",
                           "HFP Memory dial",
                           "HFP Accept call",
                           "HFP Hangup",
                           "HFP Merge",
                           "HFP Hold Call",
                           "HFP Send DTMF",
                           "HFP Create Audio Channel",
                           "HFP Remove Audio Channel",
                           "HFP Query current call list",
                           "HFP Release index call",
                           "HFP Private Consultation",
                           "HFP Remove self from conference",
                           "MAP Connect",
                           "MAP Disconnect",
                           "MAP Update Inbox",
                           "MAP Set Folder",
                           "MAP Get Folder Listing",
                           "MAP Get Messages List",
                           "MAP Get Message",
                           "MAP Delete Message",
                           "MAP Set Message Status",
                           "MAP Send Message",
                           "MAP Abort",
                           "Quit",
                           "Init",
                           "Uninit",
                           "No Minor",
                           "Test",
                           "None",
			};


        /// <summary>
        /// Trace category for this class
        /// </summary>
        public static iBTAudioTrace DebugTrace { get; set; }

        static iBtAudioSdk()
        {         
            DebugTrace = new iBTAudioTrace();
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif
            Strings = new Dictionary<EiBtAudioSdkCommands, string>();
            for (int i = 0; i < IBT_PROFILE_STR.Length - 1; i++)
            {
                Strings.Add((EiBtAudioSdkCommands)i, IBT_PROFILE_STR[i]);
            }
            Strings.Add(EiBtAudioSdkCommands.NONE, IBT_PROFILE_STR[IBT_PROFILE_STR.Length - 1]);
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit();
#endif
        }

        /// <summary>
        /// Utility function to map a C# class type + constructor arguments to a runnable command
        /// </summary>
        public static iBtAudioSdkCommand CreateCommand(Type cmd, params object[] args)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
            DebugTrace.Exit();
#endif
            return (iBtAudioSdkCommand)Activator.CreateInstance(cmd, args);
        }

        #endregion

        #region Common - Command Object Methods

        /// <summary>
        /// Create a default MAP-MCE Parameters object.
        /// 
        /// This object will have all parameters disabled and the value type set to the most
        /// common parameter types.
        /// </summary>
        public static iBTSdkPrf_MAPMCE_PARAMS CreateDefaultMapMceParams()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif           
            iBTSdkPrf_MAPMCE_HEADER header = new iBTSdkPrf_MAPMCE_HEADER();
            header.value = "Default Value";
            header.length = (UInt16)header.value.Length;

            
            iBTSdkPrf_MAPMCE_PARAMS dflt = new iBTSdkPrf_MAPMCE_PARAMS();
            dflt.parameterMask = 0;
            dflt.maxListCount = 0;
            dflt.startOffset = 0;
            dflt.folderListingSize = 0;
            dflt.messagesListingSize = 0;
            dflt.applParamFlag = 0;
            dflt.filterPeriodBegin = header;
            dflt.filterPeriodEnd = header;
            dflt.filterRecipient = header;
            dflt.filterOriginator = header;
            dflt.mseTime = header;
            dflt.filterMessageType = 0;
            dflt.filterReadStatus = 0;
            dflt.filterPriority = 0;
            dflt.attachment = 0;
            dflt.transparent = 0;
            dflt.retry = 0;
            dflt.newMessage = 0;
            dflt.notificationStatus = 0;
            dflt.masInstanceId = 0;
            dflt.subjectLength = 0;
            dflt.charset = 0;
            dflt.fractionRequest = 0;
            dflt.fractionDeliver = 0;
            dflt.statusIndicator = 0;
            dflt.statusValue = 0;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + dflt);
#endif
            return dflt;
        }

        #endregion

        #region Common - Method Implementations

        public EiBtSdkError iBTProfileInitialize(iBtAudioSdkEventHandler funcCallback)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif            
            iBtAudioSdkCommand o =  m_init;
            EiBtSdkError answer = EiBtSdkError.IBT_SDK_ERR_NONE;

            if (m_init != null)
            {
                // trying to init an initialized ibt driver
                DebugTrace.Event("Called Init when alread inited");
                answer = EiBtSdkError.IBT_SDK_ERR_INIT_FAIL;
            }

            if (answer == EiBtSdkError.IBT_SDK_ERR_NONE)
            {
                o = new SdkCommandInit(funcCallback);
                o.SendCommand();
                answer= o.LastError;
                if (answer == EiBtSdkError.IBT_SDK_ERR_NONE)
                {
                    m_init = o;
                }
            }
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + answer);
#endif
            return answer;
        }

        public EiBtSdkError iBTProfileUninitialize()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif
            iBtAudioSdkCommand o = new SdkCommandUnInit();
            o.SendCommand();
            m_init = null;
            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public System.Collections.Generic.List<iBTSdkDevice> iBTProfileGetDeviceList(System.Collections.Generic.List<EiBtProfileType> ProfileFilter)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif

            SdkCommandGetDeviceList o = new SdkCommandGetDeviceList(ProfileFilter);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return o.DeviceList;
        }

        public System.Collections.Generic.List<iBTSdkPrfInstData> iBTProfileGetDeviceProfileList(ulong DeviceAddress)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif

            SdkCommandProfileList o = new SdkCommandProfileList(DeviceAddress);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return o.ProfileList;
        }

        public EiBtSdkError iBTProfileReleaseProfile(ulong DeviceAddress, EiBtProfileType ProfileType)
        {

#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif

            iBtAudioSdkCommand o = new SdkCommandProfileInstRelease(DeviceAddress, ProfileType);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileReserveProfile(ulong DeviceAddress, EiBtProfileType ProfileType)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif

            iBtAudioSdkCommand o = new SdkCommandProfileReserve(DeviceAddress, ProfileType);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public uint iBTProfileVersion(uint ClientVersion)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK);
#endif

            LastError = EiBtSdkError.IBT_SDK_ERR_NONE;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return API_VERSION;
        }

        public EiBtSdkError iBTProfileAddHfpSdpRecord(byte ChannelNumber, ushort SupportedFeatures)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_SDP);
#endif

            iBtAudioSdkCommand o = new SdkCommandAddSdpHfp(ChannelNumber, SupportedFeatures);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileAddMapSdpRecord(byte ChannelNumber, ushort GeopL2capPsm, uint SupportedFeatures)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_SDP);
#endif

            iBtAudioSdkCommand o = new SdkCommandAddSdpMap(ChannelNumber, GeopL2capPsm, SupportedFeatures);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileRemoveHfpSdpRecord()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_SDP);
#endif

            iBtAudioSdkCommand o = new SdkCommandRemoveSdpHfp();
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileRemoveMapSdpRecord()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_SDP);
#endif

            iBtAudioSdkCommand o = new SdkCommandRemoveSdpMap();
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        #endregion

        #region Hfp - Method Implementations

        public EiBtSdkError iBTProfileHfpConnect()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_CONNECT);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpDisconnect()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_DISCONNECT);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpDial(string Digits)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfpDial(Digits);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpRedial()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_REDIAL);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpMemoryDial(uint Index)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            iBtAudioSdkCommand o = new SdkCommandHfpMemoryDial(Index);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpAcceptCall()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_ACCEPTCALL);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpHangup()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpMerge()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_MERGE);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpHoldCall()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_HOLDCALL);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpSendDTMF(string Digits)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfpSendDtmf(Digits);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }
        public EiBtSdkError iBTProfileHfpCreateAudioChannel()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            if (API_VERSION > 1)
            {
                iBtAudioSdkCommand o = new SdkCommandHfpCreateAudioChannel(true);
                o.SendCommand();

                LastError = o.LastError;
            }
            else
            {
                throw new NotImplementedException("This command is not supported in API version " + API_VERSION);
            }

#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif

            return LastError;
        }

        public EiBtSdkError iBTProfileHfpRemoveAudioChannel()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            if (API_VERSION > 1)
            {
                iBtAudioSdkCommand o = new SdkCommandHfpCreateAudioChannel(false);
                o.SendCommand();

                LastError = o.LastError;
            }
            else
            {
                throw new NotImplementedException("Command is unsupported in API version " + API_VERSION);
            }

#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public System.Collections.Generic.List<iBTSdkCLCCResult> iBTProfileHfpQueryListCurrentCalls()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            if (API_VERSION > 1)
            {
                SdkCommandHfpQueryListCurrentCalls o = new SdkCommandHfpQueryListCurrentCalls();
                o.SendCommand();

                LastError = o.LastError;
#if (DEBUG || DEBUG_SLOW)
                DebugTrace.Exit("Result=" + LastError);
#endif
                return o.currentCallList;
            }
            else
            {
                throw new NotImplementedException("Command is unsupported in API version " + API_VERSION);
            }

        }

        public EiBtSdkError iBTProfileHfpIndexedCallRelease(uint Index)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            if (API_VERSION > 1)
            {
                iBtAudioSdkCommand o = new SdkCommandHfpIndexedCallRelease(Index);
                o.SendCommand();

                LastError = o.LastError;
            }
            else
            {
                throw new NotImplementedException("Command is unsupported in API version " + API_VERSION);
            }

#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpPrivateConsultation(uint Index)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif
            if (API_VERSION > 1)
            {
                iBtAudioSdkCommand o = new SdkCommandHfpPrivateConsultation(Index);
                o.SendCommand();

                LastError = o.LastError;
            }
            else
            {
                throw new NotImplementedException("Command is unsupported in API version " + API_VERSION);
            }

#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileHfpRemoveSelfFromConference()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_HFP);
#endif

            iBtAudioSdkCommand o = new SdkCommandHfp(EiBtAudioSdkCommands.IBT_PROFILE_HFP_REMOVE_SELF_FROM_CONFERENCE);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }


        #endregion

        #region Map - Method Implementations

        public EiBtSdkError iBTProfileMapConnect()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif
            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_CONNECT);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapDisconnect()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif
            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_DISCONNECT);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapUpdateInbox()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif
            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_UPDATEINBOX);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapSetFolder(EiBtSdkMapFolderFlag flag, string msg)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMapSetFolder(flag, msg);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapGetFolderListing()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetFolderListing);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapGetMessagesList()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetMessagesList);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapGetMessage(string messageHandle, byte fileAttachment, byte charset)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMapGetMessage(messageHandle, fileAttachment, charset);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapDeleteMessage(string messageHandle)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMapDeleteMessage(messageHandle);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapSetMessageStatus(string messageHandle, byte StatusIndicator, byte StatusValue)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMapSetMessageStatus(messageHandle, StatusIndicator, StatusValue);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        public EiBtSdkError iBTProfileMapSendMessage(string Message, uint Length)
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif
            iBtAudioSdkCommand o = new SdkCommandMapSendMessage(Message, Length);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }


        public EiBtSdkError iBTProfileMapAbort()
        {
#if (DEBUG || DEBUG_SLOW)
            DebugTrace.Entry(TRACE_SDK_MAP);
#endif

            iBtAudioSdkCommand o = new SdkCommandMap(EiBtAudioSdkCommands.IBT_PROFILE_MAP_ABORT);
            o.SendCommand();

            LastError = o.LastError;
#if (DEBUG||DEBUG_SLOW)
            DebugTrace.Exit("Result=" + LastError);
#endif
            return LastError;
        }

        #endregion
    }
}
