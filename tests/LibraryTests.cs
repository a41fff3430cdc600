/*
 * Checks the library parts that work without a started SDK: the command-name table, the version
 * call on an uninitialized instance, building command objects through CreateCommand, the default
 * MAP parameters and tracing. None of these tests uses StandIn.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using iBTProfile;
using Xunit;

namespace iBTProfile.Tests
{
    /// <summary>
    /// The jobs that need no native SDK: version, command names, command objects, MAP defaults and
    /// trace.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void EachCommandReadsItsOwnName()
        {
            // The table has as many entries as the enum has values, and the spot checks cover both
            // ends of the enum.
            Assert.Equal(Enum.GetValues(typeof(EiBtAudioSdkCommands)).Length, iBtAudioSdk.Strings.Count);
            Assert.Equal("Get Version", iBtAudioSdk.Strings[EiBtAudioSdkCommands.IBT_PROFILE_GET_VERSION]);
            Assert.Equal("MAP Abort", iBtAudioSdk.Strings[EiBtAudioSdkCommands.IBT_PROFILE_MAP_ABORT]);
            Assert.Equal("Uninit", iBtAudioSdk.Strings[EiBtAudioSdkCommands.IBT_SDK_UNINIT]);
            Assert.Equal("No Minor", iBtAudioSdk.Strings[EiBtAudioSdkCommands.IBT_SDK_NO_MINOR]);
            Assert.Equal("Test", iBtAudioSdk.Strings[EiBtAudioSdkCommands.IBT_SDK_TEST]);
            Assert.Equal("None", iBtAudioSdk.Strings[EiBtAudioSdkCommands.NONE]);
        }

        [Fact]
        public void VersionIsTheLibraryApiVersion()
        {
            iBtAudioSdk sdk = new iBtAudioSdk();

            // The SDK is never initialized here, yet the version call succeeds. It returns
            // API_VERSION rather than the argument 7.
            Assert.Equal(iBtAudioSdk.API_VERSION, sdk.iBTProfileVersion(7));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, sdk.LastError);
        }

        [Fact]
        public void CreateCommandBuildsSupportedCommandsAndRefusesOthers()
        {
            // The type is fetched by its full name from the library's assembly.
            Type hfp = typeof(iBtAudioSdk).Assembly.GetType("iBTProfile.SdkCommandHfp");

            iBtAudioSdkCommand cmd = iBtAudioSdk.CreateCommand(hfp, EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP);

            Assert.Equal(EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP, cmd.SdkCommand);
            Assert.False(cmd.IsCommandErrored);
            // CreateCommand builds the object through reflection. A command the type does not take
            // therefore surfaces as an ArgumentOutOfRangeException wrapped in
            // TargetInvocationException.
            TargetInvocationException e = Assert.Throws<TargetInvocationException>(
                () => iBtAudioSdk.CreateCommand(hfp, EiBtAudioSdkCommands.IBT_PROFILE_HFP_DIAL));
            Assert.IsType<ArgumentOutOfRangeException>(e.InnerException);
        }

        [Fact]
        public void DefaultMapParamsHaveEveryParameterOff()
        {
            iBTSdkPrf_MAPMCE_PARAMS p = iBtAudioSdk.CreateDefaultMapMceParams();

            Assert.Equal(0u, p.parameterMask);
            // One sum checks five numeric fields at once.
            Assert.Equal(0, p.maxListCount + p.startOffset + p.charset + p.statusIndicator + p.statusValue);
            Assert.Equal("Default Value", p.mseTime.value);
            Assert.Equal(13, p.filterOriginator.length);
        }

        [Fact]
        public void TraceWritesNothingWithoutTheRegistrySwitch()
        {
            iBTAudioTrace trace = new iBTAudioTrace();
            StringWriter written = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(written);
            // Trace.Listeners is shared by the whole process, so the listener is removed in
            // finally even if a trace call throws.
            Trace.Listeners.Add(listener);
            try
            {
                trace.Entry("Category");
                trace.Event("Message", "Category");
                trace.Exit("Message", "Category");
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // With tracing off, none of the three calls writes to the listener.
            Assert.False(trace.mTraceEnabled);
            Assert.Equal(string.Empty, written.ToString());
        }
    }
}
