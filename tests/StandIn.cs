using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using iBTProfile;
using Xunit;

// The stand-in of stubs/ keeps one state per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iBTProfile.Tests
{
    /// <summary>
    /// One SDK event as the callback saw it, with the MAP text copied out while inside it.
    /// </summary>
    public record SdkEvent(EiBtSdkMajorEventType Type, iBTSdkEvent Data, string Text);

    /// <summary>
    /// An iBtAudioSdk over the stand-in of stubs/ and the tests' data file, keeping the events
    /// that reach its callback; disposing it stops the SDK.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public const ulong Phone = 0x0019C1A2B3C4;
        public const ulong Speaker = 0x001BDC0F1E2D;

        public readonly iBtAudioSdk Sdk = new iBtAudioSdk();
        public readonly List<SdkEvent> Events = new List<SdkEvent>();

        [DllImport("libc.so.6")]
        private static extern int setenv(string name, string value, int overwrite);

        static StandIn()
        {
            // What the Windows host would have set: ProgramFiles(x86) is read by managed code,
            // IBT_STUB_DATA by the stand-in, which sees only the process environment.
            Environment.SetEnvironmentVariable("ProgramFiles(x86)", AppContext.BaseDirectory);
            setenv("IBT_STUB_DATA", Path.Combine(AppContext.BaseDirectory, "stub-data.txt"), 1);
        }

        public EiBtSdkError Start()
        {
            return Sdk.iBTProfileInitialize(OnEvent);
        }

        private void OnEvent(EiBtSdkMajorEventType type, iBTSdkEvent evt)
        {
            string text = null;
            if (type == EiBtSdkMajorEventType.EVENT_PRFINST && evt.prfEvt.dataType == EiBtSdkEventDataType.MAP_MCE_STRING)
            {
                text = Marshal.PtrToStringUTF8(evt.prfEvt.data.data, (int)evt.prfEvt.data.size);
            }
            Events.Add(new SdkEvent(type, evt, text));
        }

        public void Dispose()
        {
            Sdk.iBTProfileUninitialize();
        }
    }
}
