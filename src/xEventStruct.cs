/*
 * Defines the event callback and the payloads it receives. The major event type says which
 * overlaid view of iBTSdkEvent holds valid data. Byte payloads travel as a size plus an unmanaged
 * pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace iBTProfile
{
    public delegate void iBtAudioSdkEventHandler(EiBtSdkMajorEventType evtType, iBTSdkEvent evt);

    /// <summary>
    /// All four views start at offset 0, so writing one overwrites the others; read only the view
    /// that matches evtType.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct iBTSdkEvent
    {
        [FieldOffset(0)]
        public iBTSdkEvtDebug debug;
        [FieldOffset(0)]
        public iBTSdkEvtDevEvt devEvt;
        [FieldOffset(0)]
        public iBTSdkEvtPrfInstEvt prfEvt;
        [FieldOffset(0)]
        public iBTSdkEvtPrfInstRel prfRel;
    };

    public struct iBTSdkEvtDevEvt
    {
        public EiBtSdkDeviceEvent evtCode;
        public UInt64 devUid;
    }

    public struct iBTSdkEvtDebug
    {
        public EiBtSdkDebugEventType dbgEventType;
        public EiBtSdkDebugDataType dbgDataType;
        public iBTSdkMsgData data;
    }

    public struct iBTSdkEvtPrfInstEvt
    {
        public UInt64 devUid;
        public EiBtProfileType prfInstId;
        public EiBtSdkEventCode evtCode;
        public EiBtSdkEventDataType dataType;

        public iBTSdkMsgData data;
    }

    public struct iBTSdkEvtPrfInstRel
    {
        public UInt64 devUid;
        public EiBtProfileType prfInst;
        public uint evtCode;
    };

    /// <summary>
    /// data is a raw pointer; reading the size bytes it points to needs Marshal calls.
    /// </summary>
    public struct iBTSdkMsgData
    {
        public UInt32 size;
        public IntPtr data;
    };


}
