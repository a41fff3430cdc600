/*
 * Declares the managed entry points into a native Bluetooth profile library, covering setup,
 * device and profile queries, service records, hands-free calling and message access. Each SDK
 * call uses the C calling convention and returns an EiBtSdkError code. The static constructor runs
 * before any member of the class is first used. It therefore points the Windows DLL search path at
 * the SDK folder under Program Files before the first imported call lazily loads the native
 * library. Native events come back through a callback delegate, which is handed to
 * iBTProfileInitialize together with a timeout.
 */
using System;
using System.Runtime.InteropServices;

namespace iBTProfile
{
    // Interface for iBT profile DLL
    
    class iBtAudioSdkImports
    {
        /// <summary>
        /// Component tag passed to every trace call in the static constructor, so that its entry,
        /// event and exit lines are grouped under one name.
        /// </summary>
        protected static string TRACE_SDK_IMPORT_ERR = "iBtAudioSdkImports";

        /// <summary>
        /// Marshalled as a cdecl function pointer so the native library can call back into managed
        /// code with an event type and event payload. The delegate instance given to
        /// iBTProfileInitialize must stay referenced on the managed side for as long as native code
        /// may invoke it, or the garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void iBTProfileCallbackDelegate(EiBtSdkMajorEventType evtType, iBTSdkEvent evt);

        /// <summary>
        /// Runs once, before any import in this class is first called, which is why the search path
        /// set here takes effect when the native library is loaded.
        /// </summary>
        static iBtAudioSdkImports()
        {
            string PFPathx86;
            string PFPath = PFPathx86 = string.Empty;

            iBtAudioSdk.DebugTrace.Entry(TRACE_SDK_IMPORT_ERR);
            // Picks the 32-bit Program Files folder whenever Windows itself is 64-bit. A pointer
            // size of 8 means a 64-bit process, and a set PROCESSOR_ARCHITEW6432 means a 32-bit
            // process under WOW64. For example, a 32-bit process on 64-bit Windows takes the first
            // branch, while a 32-bit process on 32-bit Windows falls through to ProgramFiles.
            if (IntPtr.Size == 8 || (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
            {
                PFPathx86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
            }
            else
            {
                PFPathx86 = Environment.GetEnvironmentVariable("ProgramFiles");
            }

            // NOTE: Need to clear DLL dir incase one was loaded previously and persists
            //      prior to calling SetDllDirectory below.  Specifically unable to find dependenices
            //      cmnlog.dll if i don't NULL the directory pref.
            SetDllDirectory(null);

            // The same relative SDK folder is appended to whichever base path was chosen above.
            PFPath = System.IO.Path.Combine(PFPathx86, @"Intel\HPWA\sdk");
            iBtAudioSdk.DebugTrace.Event("dll path = " + PFPath, TRACE_SDK_IMPORT_ERR);

            // Ask the OS for a search path assist.
            SetDllDirectory(PFPath);

            iBtAudioSdk.DebugTrace.Exit(string.Empty, TRACE_SDK_IMPORT_ERR);
        }

        /// <summary>
        /// CharSet.Auto binds to the Unicode SetDllDirectoryW on current Windows, and SetLastError
        /// lets a caller read the failure code through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool SetDllDirectory(string lpPathName);

        //========================================================================
        // Library/DLL initializer
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileInitialize(iBtAudioSdkImports.iBTProfileCallbackDelegate funcCallback, uint timeout);

        /// <summary>
        /// Counterpart to iBTProfileInitialize, taking no arguments.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileUninitialize();

        //========================================================================
        // iBTProfile APIs
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileGetDeviceList(
            [In] UInt64 DeviceAddress,
            [In] ref iBTSdkPrfList ProfileFilter,   // It will complain about marshalling.  It's OK since the 
                                                    // size and layout are identical on both C# and C++ size.
                                                    // So disable the warning on VS.
            out IntPtr DeviceList,
            out UInt32 DeviceCount);

        /// <summary>
        /// Returns the profiles of one device as an unmanaged pointer plus an element count, and
        /// the caller has to marshal the entries from that pointer itself.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileGetDeviceProfileList(
            [In] UInt64 DeviceAddress,
            out IntPtr ProfileList,
            out UInt32 ProfileCount);

        /// <summary>
        /// Releases a profile on the device with the given 64-bit address; iBTProfileReserveProfile
        /// below takes the same address and profile type.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileReleaseProfile([In] UInt64 DeviceAddress,
            [In] EiBtProfileType ProfileType);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileReserveProfile([In] UInt64 DeviceAddress,
            [In] EiBtProfileType ProfileType);

        /// <summary>
        /// Sends the client's version number and receives the server's through the out parameter,
        /// so a caller can compare the two.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileVersion([In] uint ClientVersion,
            out uint ServerVersion);

        /// <summary>
        /// Registers a hands-free service discovery record on the given channel with a 16-bit
        /// feature mask; iBTProfileRemoveHfpSdpRecord undoes it without arguments.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileAddHfpSdpRecord(
            [In] Byte ChannelNumber,
            [In] UInt16 SupportedFeatures);

        /// <summary>
        /// The message access record carries both a channel number and an L2CAP PSM, and a 32-bit
        /// feature mask instead of the 16-bit one used for hands-free.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileAddMapSdpRecord(
            [In] Byte ChannelNumber,
            [In] UInt16 GeopL2capPsm,
            [In] UInt32 SupportedFeatures);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileRemoveHfpSdpRecord();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileRemoveMapSdpRecord();

        // Profile HFP
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpConnect();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpDisconnect();

        /// <summary>
        /// Digits is marshalled as a null-terminated ANSI string, and its length is also passed
        /// separately as a count.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpDial(
            [In, MarshalAs(UnmanagedType.LPStr)]  String Digits,
            [In] UInt32 Length);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpRedial();

        /// <summary>
        /// Dials by a stored-number index instead of a digit string.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpMemoryDial(
            [In] UInt32 Index);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpAcceptCall();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpHangup();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpMerge();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpHoldCall();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpSendDTMF(
            [In, MarshalAs(UnmanagedType.LPStr)]  String Digits,
            [In] UInt32 Length);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpCreateAudioChannel();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpRemoveAudioChannel();

        /// <summary>
        /// Like the device queries, the current call list comes back as an unmanaged pointer and a
        /// count that the caller must convert.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpQueryListCurrentCalls(
            out IntPtr CurrentCallList, out UInt32 CurrentCallCount);

        /// <summary>
        /// This call and iBTProfileHfpPrivateConsultation each act on a single call chosen by a
        /// numeric index.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpIndexedCallRelease([In] UInt32 Index);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpPrivateConsultation([In] UInt32 Index);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileHfpRemoveSelfFromConference();

        // Profile MAP
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapConnect();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapDisconnect();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapGetFolderListing();

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapGetMessagesList();

        /// <summary>
        /// The message handle is an ANSI string with its length given explicitly, while the
        /// attachment and charset choices are single bytes passed through as given.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapGetMessage(
            [In, MarshalAs(UnmanagedType.LPStr)]  string MessageHandle,
            [In] UInt32 MessageHandleLength,
            [In] Byte FileAttachment,
            [In] Byte Charset);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapAbort();

        /// <summary>
        /// Unlike the other message-handle calls, no length accompanies the handle, so the native
        /// side receives only the null-terminated ANSI string.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapDeleteMessage(
            [In, MarshalAs(UnmanagedType.LPStr)]  string MessageHandle);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapSetMessageStatus(
            [In, MarshalAs(UnmanagedType.LPStr)]  string MessageHandle,
            [In] UInt32 MessageHandleLength,
            [In] Byte StatusIndicator,
            [In] Byte StatusValue);

        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapSendMessage(
            [In, MarshalAs(UnmanagedType.LPStr)]  String Message,
            [In] UInt32 Length);

        /// <summary>
        /// Flag is sent as one unsigned byte ahead of the folder string and its length.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapSetFolder(
            [In, MarshalAs(UnmanagedType.U1)]  Byte flag,
            [In, MarshalAs(UnmanagedType.LPStr)]  String Message,
            [In] UInt32 Length);

        /// <summary>
        /// Takes no arguments, and like the other SDK imports it reports its outcome through the
        /// returned EiBtSdkError.
        /// </summary>
        [DllImport("iBT_C++_SDK.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern EiBtSdkError iBTProfileMapUpdateInbox();
    }
}
