using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Linq;

namespace iBTProfile
{
    /// <summary>
    /// Base class for all commands sent from GUI to iBTSDK
    /// </summary>
    public abstract class iBtAudioSdkCommand : IDisposable
    {
        /// <summary>
        /// Flag to determine if command has erroed
        /// </summary>
        protected bool m_cmdErr = false;
       
        /// <summary>
        /// last sdk Error from iBTSDK
        /// </summary>
        protected EiBtSdkError m_lastSdkErr = EiBtSdkError.IBT_SDK_ERR_UNDEFINED;
        
        /// <summary>
        /// Sdk command type
        /// </summary>
        protected EiBtAudioSdkCommands m_cmd;
        
        /// <summary>
        /// Object tracking storage 
        /// </summary>
        private List<GCHandle> m_objectsToFree = null;

        private string reqHeader1Value;
        private string reqHeader2Value;
        private iBTSdkPrf_MAPMCE_PARAMS args;
        private byte pathFlag;

        /// <summary>
        /// constructor
        /// </summary>
        protected iBtAudioSdkCommand()
        {
        }

        /// <summary>
        /// Dispose of all objects on sdk exit
        /// </summary>
        public void Dispose()
        {
            // Frees every tracked handle and empties the list, so calling Dispose twice frees
            // nothing the second time; it runs whether or not any memory was tracked.
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            if (m_objectsToFree != null)
            {
                foreach (GCHandle h in m_objectsToFree)
                {
                    if (h.IsAllocated)
                        h.Free();
                }
                m_objectsToFree.Clear();
            }
            else
            {
                DebugTrace.Event("Nothing to free", TRACE_SDK_CMD_ERR);
            }
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Object Tracker
        /// Adds pinned object to list and stores in a pointer
        /// </summary>
        /// <returns>Object pointer</returns>
        protected IntPtr AllocUnsafeMem(object obj, GCHandleType hType)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            if (m_objectsToFree == null)
            {
                m_objectsToFree = new List<GCHandle>();
            }

            // The handle is added to the tracking list before its address is returned, so Dispose
            // frees it even if the caller drops the pointer.
            GCHandle h = GCHandle.Alloc(obj, hType);
            m_objectsToFree.Add(h);
            DebugTrace.Exit("Result=" + h.AddrOfPinnedObject().ToString(), TRACE_SDK_CMD_ERR);
            return h.AddrOfPinnedObject();
        }

        /// <summary>
        /// A normal (unpinned) handle is used for objects such as delegates that cannot be pinned;
        /// the returned value is the handle itself, not the object's address.
        /// </summary>
        protected IntPtr AllocUnsafeMem(object obj)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            if (m_objectsToFree == null)
            {
                m_objectsToFree = new List<GCHandle>();
            }

            GCHandle h = GCHandle.Alloc(obj);
            m_objectsToFree.Add(h);
            DebugTrace.Exit("Result=" + (IntPtr)h, TRACE_SDK_CMD_ERR);
            return (IntPtr)(h);
        }

        /// <summary>
        /// Determines if result of sdk command has failed.
        /// </summary>
        /// <param name="result">Error from iBTSdk</param>
        /// <returns>if success then error is false and vice versa</returns>
        public virtual bool HandleResponse(EiBtSdkError result)
        {
            // The last error is stored before anything else, so LastError reflects this call even
            // when it succeeded.
            m_lastSdkErr = result;
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Any code other than success counts as failure; the return value is true on success,
            // the inverse of IsCommandErrored.
            if (result != EiBtSdkError.IBT_SDK_ERR_NONE)
            {
                DebugTrace.Event(GetType().Name+ " failed, Err= " +m_lastSdkErr, TRACE_SDK_CMD_ERR);
                m_cmdErr = true;
            }
            else
            {
                m_cmdErr = false;
            }
            DebugTrace.Exit("Result=" + (!m_cmdErr).ToString(), TRACE_SDK_CMD_ERR);
            return !m_cmdErr;
        }

        /// <summary>
        /// Property to indicate if sdk command has failed or not
        /// </summary>
        public bool IsCommandErrored
        {
            get { return m_cmdErr; }

        }

        /// <summary>
        /// get Last sdk error that happend
        /// </summary>
        public EiBtSdkError LastError
        {
            get { return m_lastSdkErr; }
        }

        /// <summary>
        /// Get the sdkCommand Type for this command
        /// </summary>
        public EiBtAudioSdkCommands SdkCommand
        {
            get { return m_cmd; }
        }

        /// <summary>
        /// Sends the command to the Sdk
        /// </summary>
        public abstract bool SendCommand();

        // Trace moudle names
        protected static string TRACE_SDK_CMD_ERR = "iBtAudioSdkCommand";
        protected static string TRACE_SDK_CMD_ERR_HFP = "iBtAudioSdkCommand::Hfp";
        protected static string TRACE_SDK_CMD_ERR_MAP = "iBtAudioSdkCommand::Map";
        protected static string TRACE_SDK_CMD_ERR_SDP = "iBtAudioSdkCommand::Sdp";

        protected static uint SDK_CMD_TIMEOUT = 30;

        /// <summary>
        /// The SDK's trace, under the name that every command class traces through
        /// </summary>
        protected static iBTAudioTrace DebugTrace
        {
            get { return iBtAudioSdk.DebugTrace; }
        }
    }

    /// <summary>
    /// Command to init the sdk
    /// </summary>
    internal class SdkCommandInit : iBtAudioSdkCommand
    {
        /// <summary>
        /// Callback for sdk
        /// </summary>
        public iBtAudioSdkEventHandler iBtAudioSdkEventHandler;
        /// <summary>
        /// callback function store
        /// </summary>
        private iBtAudioSdkImports.iBTProfileCallbackDelegate _iBtAudioSdkEventHandler;

        /// <summary>
        /// Init command
        /// </summary>
        public SdkCommandInit(iBtAudioSdkEventHandler iBtAudioSdkEventHandler)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            this.iBtAudioSdkEventHandler = iBtAudioSdkEventHandler;
            m_cmd = EiBtAudioSdkCommands.IBT_SDK_INIT;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Initialize command
        /// </summary>
        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Starts as an init failure so a missing callback is reported through HandleResponse
            // as an error without calling the library.
            EiBtSdkError cmdErr = EiBtSdkError.IBT_SDK_ERR_INIT_FAIL;
            if (iBtAudioSdkEventHandler != null)
            {
                _iBtAudioSdkEventHandler = new iBtAudioSdkImports.iBTProfileCallbackDelegate(OniBtAudioSdkEvent);
                // The delegate is held by a GCHandle and in a field so the garbage collector
                // cannot reclaim it while native code still holds the callback pointer; releasing
                // it before uninitialize would leave the library calling freed memory.
                AllocUnsafeMem(_iBtAudioSdkEventHandler);
                // SDK_CMD_TIMEOUT is passed as the initialize timeout, 30 in the units the library
                // expects.
                cmdErr = iBtAudioSdkImports.iBTProfileInitialize(_iBtAudioSdkEventHandler, SDK_CMD_TIMEOUT);
            }
            else
            {
                DebugTrace.Event(GetType().Name+" Tried to init with a null callback!", TRACE_SDK_CMD_ERR);
            }
            DebugTrace.Exit("Result=" + cmdErr.ToString(), TRACE_SDK_CMD_ERR);
            return HandleResponse(cmdErr);
        }

        /// <exclude/>
        public void OniBtAudioSdkEvent(EiBtSdkMajorEventType EvtType, iBTSdkEvent EvtData)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Forwards native events to the handler supplied by the caller; nothing is forwarded
            // if it was set to null.
            if (iBtAudioSdkEventHandler != null)
                iBtAudioSdkEventHandler(EvtType, EvtData);
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }
    }

    /// <summary>
    /// Command to quit the Sdk
    /// </summary>
    internal class SdkCommandUnInit : iBtAudioSdkCommand
    {
        /// <summary>
        /// Uninit 
        /// </summary>
        public SdkCommandUnInit()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            m_cmd = EiBtAudioSdkCommands.IBT_SDK_UNINIT;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Quit/Quuninit
        /// </summary>
        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            EiBtSdkError cmdErr = iBtAudioSdkImports.iBTProfileUninitialize();
            DebugTrace.Exit("Result=" + cmdErr.ToString(), TRACE_SDK_CMD_ERR);
            return HandleResponse(cmdErr);
        }
    }

    /// <summary>
    /// Command to Get the iBTSdkProfileVersion
    /// </summary>
    internal class SdkCommandGetVersion : iBtAudioSdkCommand
    {
        /// <summary>Client/host version </summary>
        public uint ClientVersion { private get; set; }
        /// <summary>Server/device version</summary>
        private uint m_ServerVersion;

        /// <summary>
        /// Version command constructor
        /// </summary>
        public SdkCommandGetVersion(uint clientVer)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            ClientVersion = clientVer;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_GET_VERSION;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Get Device version from sdk
        /// </summary>
        public uint ServerVersion
        {
            get
            {
                // On failure uint.MaxValue is returned instead of whatever the native call left in
                // the out value, so callers can tell a failed query from a real version.
                if (IsCommandErrored)
                    return uint.MaxValue;
                else
                    return m_ServerVersion;
            }
        }

        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            EiBtSdkError cmdErr = iBtAudioSdkImports.iBTProfileVersion(ClientVersion, out m_ServerVersion);
            DebugTrace.Exit("Result=" + cmdErr.ToString(), TRACE_SDK_CMD_ERR);
            return HandleResponse(cmdErr);
        }
    }

    /// <summary>
    /// Command to Get Device List
    /// </summary>
    internal class SdkCommandGetDeviceList : iBtAudioSdkCommand
    {
        
        /// <summary>
        /// Device list exposed from SDK 
        /// </summary>
        public List<iBTSdkDevice> DeviceList
        {
            get
            {
                DebugTrace.Entry(TRACE_SDK_CMD_ERR);
                DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
                // Returns an empty list after a failed send so callers never get the list from an
                // error; before any send it returns null, because m_deviceList is only set on
                // success.
                if (!m_cmdErr)
                    return m_deviceList;
                else
                    return new List<iBTSdkDevice>();
            }
        }

        /// <summary>
        /// List of profiles to match with when getting device list
        /// </summary>
        private uint[] m_profileList;
        /// <summary>
        /// Device list from iBTSDK
        /// </summary>
        private List<iBTSdkDevice> m_deviceList;

        /// <summary>
        /// Constructor for device list command
        /// </summary>
        public SdkCommandGetDeviceList(List<EiBtProfileType> profileList)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Each profile enum value becomes a uint so the array matches the element type the
            // native list expects.
            m_profileList = profileList.Cast<uint>().ToArray();
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_GET_DEVICE;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Get Device List
        /// </summary>
        public override bool SendCommand()
        {
            bool sdkCmdSucceeded = false;
            // The profile array is pinned so the native call sees a fixed address; the handle
            // stays in the tracking list until Dispose, so the array must not be unpinned while
            // the library may still read it.
            IntPtr intptrProf = AllocUnsafeMem(m_profileList, GCHandleType.Pinned);
            iBTSdkPrfList prfList = new iBTSdkPrfList();
            prfList.prf = intptrProf;
            prfList.number = (uint)m_profileList.Length;
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);

            uint cnt;
            IntPtr arrayPtr;
            // Asks the library for devices that match any of the given profiles; it returns an
            // array pointer and an element count.
            EiBtSdkError reType = iBtAudioSdkImports.iBTProfileGetDeviceList(0, ref prfList, out arrayPtr, out cnt);

            sdkCmdSucceeded = HandleResponse(reType);
            if (sdkCmdSucceeded)
            {
                // Elements are read at fixed strides of the marshaled struct size, e.g. with a
                // 40-byte struct element 2 starts at offset 80.
                int iDeviceSize = Marshal.SizeOf(typeof(iBTSdkDevice));
                m_deviceList = new List<iBTSdkDevice>();

                for (uint i = 0; i < cnt; i++)
                {


                    // Each element is copied into a managed struct, so the list stays valid
                    // independent of the native array.
                    iBTSdkDevice iDevice = (iBTSdkDevice)Marshal.PtrToStructure(IntPtr.Add(arrayPtr, iDeviceSize * (int)i), typeof(iBTSdkDevice));
                    m_deviceList.Add(iDevice);


                }
            }
            DebugTrace.Exit("Result=" + sdkCmdSucceeded.ToString() + ", Err=" + reType, TRACE_SDK_CMD_ERR);
            return sdkCmdSucceeded;
        }
    }

    /// <summary>
    /// Command to reserve a profile
    /// </summary>
    internal class SdkCommandProfileReserve : iBtAudioSdkCommand
    {
        /// <summary>
        /// Device/BdAddr to reserve the profile on
        /// </summary>
        private ulong bdaddr;
        /// <summary>
        /// Profile to reserve
        /// </summary>
        private EiBtProfileType eProfileType;
        public SdkCommandProfileReserve(ulong bdaddr, EiBtProfileType ePrf)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            this.bdaddr = bdaddr;
            eProfileType = ePrf;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_GET;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Reserve command
        /// </summary>
        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Reserves one profile on the given device address; the outcome is recorded through
            // HandleResponse.
            EiBtSdkError cmdErr = iBtAudioSdkImports.iBTProfileReserveProfile(bdaddr, eProfileType);
            DebugTrace.Exit("Result=" + cmdErr.ToString(), TRACE_SDK_CMD_ERR);
            return HandleResponse(cmdErr);
        }
    }

    /// <summary>
    /// Command to get the list of profiles for a particular device
    /// </summary>
    internal class SdkCommandProfileList : iBtAudioSdkCommand
    {
        /// <summary>
        /// Device/BdAddr to retrieve profile list from 
        /// </summary>
        private ulong bdAddr;

        /// <summary>
        /// List of profiles
        /// </summary>
        List<iBTSdkPrfInstData> m_profList;

        /// <summary>
        /// property to get list of profiles
        /// </summary>
        public List<iBTSdkPrfInstData> ProfileList 
        { 
            get
            {
                DebugTrace.Entry(TRACE_SDK_CMD_ERR);
                DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
                // Unlike DeviceList this checks for null instead of the error flag, so a failed
                // send after an earlier success still returns the earlier list.
                if (m_profList != null)
                    return m_profList;
                else
                    return new List<iBTSdkPrfInstData>();
            }
        }

        /// <summary>
        /// Constructor to get list of profiles on a device
        /// </summary>
        public SdkCommandProfileList(ulong bdAddr)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            this.bdAddr = bdAddr;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_LST;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Get profile list command
        /// </summary>
        public override bool SendCommand()
        {
            bool sdkCmdSucceeded = false;
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            uint cnt;
            IntPtr arrayPtr;
            EiBtSdkError reType = iBtAudioSdkImports.iBTProfileGetDeviceProfileList(bdAddr, out arrayPtr, out cnt);

            sdkCmdSucceeded = HandleResponse(reType);
            // True here means success, so profiles are read only from a valid array.
            if (sdkCmdSucceeded)
            {
                int iPrfSize = Marshal.SizeOf(typeof(iBTSdkPrfInstData));
                m_profList = new List<iBTSdkPrfInstData>();

                for (uint i = 0; i < cnt; i++)
                {


                    // Same fixed-stride read as the device list, using the marshaled size of the
                    // profile struct.
                    iBTSdkPrfInstData iPrf = (iBTSdkPrfInstData)Marshal.PtrToStructure(IntPtr.Add(arrayPtr, iPrfSize * (int)i), typeof(iBTSdkPrfInstData));
                    m_profList.Add(iPrf);


                }
            }
            DebugTrace.Exit("Result=" + sdkCmdSucceeded.ToString() + ", Err=" + reType, TRACE_SDK_CMD_ERR);
            return sdkCmdSucceeded;
        }
    }

    internal abstract class SdkCommandProfileInstCmd : iBtAudioSdkCommand
    {
    }

    /// <summary>
    /// Command to Release/Free Profile
    /// </summary>
    internal class SdkCommandProfileInstRelease : iBtAudioSdkCommand
    {
        /// <summary>
        /// Device/BdAddr to relase profile from
        /// </summary>
        private ulong bdAddr;
        /// <summary>
        /// profile to release 
        /// </summary>
        private EiBtProfileType ePrf;

        /// <summary>
        /// Constructor for release profile
        /// </summary>
        public SdkCommandProfileInstRelease(ulong bdAddr, EiBtProfileType ePrf)
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            this.bdAddr = bdAddr;
            this.ePrf = ePrf;
            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_REL;
            DebugTrace.Exit(string.Empty, TRACE_SDK_CMD_ERR);
        }

        /// <summary>
        /// Send Release Profile Command
        /// </summary>
        public override bool SendCommand()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR);
            // Releases the profile instance on that device; a failure code sets IsCommandErrored
            // and LastError.
            EiBtSdkError cmdErr = iBtAudioSdkImports.iBTProfileReleaseProfile(bdAddr, ePrf);
            DebugTrace.Exit("Result="  + cmdErr.ToString(), TRACE_SDK_CMD_ERR);
            return HandleResponse(cmdErr);
        }
    }
}
