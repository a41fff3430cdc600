/*
 * Declares marshalled device and profile records, the MAP folder navigation flag, and the
 * current-call entry returned by the HFP call query.
 */
using System;
using System.Runtime.InteropServices;

namespace iBTProfile
{
    #region IBT_Profile_events
    public struct iBTSdkDevice
    {
        public UInt64 address;
        public uint ManufacturerId;
        /// <summary>
        /// ByValTStr embeds a fixed 81-character buffer that includes the terminator, so at most 80
        /// characters of the name survive marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 81)]
        public string deviceName;
    };


    public struct iBTSdkPrfInstData
    {
        public UInt64 address;
        public EiBtProfileType type;
        public int reserved;
    };

    public enum EiBtSdkMapFolderFlag : byte
    {
        NULL = 0x00,
        CHILD = 0x01,
        PARENT = 0x02,
        ROOT = 0x03

    }
    #endregion


    #region HFPEvent

    public struct iBTSdkCLCCResult
    {
        public Byte id;
        public Byte dir;
        public Byte status;
        public Byte mode;
        public Byte mprty;
        /// <summary>
        /// Marshalled as a pointer to a null-terminated ANSI string, not inline.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string number;
        public Byte type;
    };

    #endregion


    public struct iBTSdkFolderData
    {
        public UInt32 size;
        public IntPtr data;
    }
}
