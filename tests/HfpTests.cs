/*
 * xUnit tests drive the hands-free commands through StandIn and check error codes, recorded events
 * and a compact text form of the current call list. xUnit builds a new instance for each test. The
 * constructor therefore gives each test its own started SDK with API_VERSION set to 2, and Dispose
 * puts the saved version back and stops the SDK. Most tests first call Connect, which reserves and
 * connects HFP. They then read the list through Calls after each command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iBTProfile;
using Xunit;

namespace iBTProfile.Tests
{
    /// <summary>
    /// Hands-free calls through iBtAudioSdk and the stand-in, read back through the current call
    /// list, which needs API version 2.
    /// </summary>
    public sealed class HfpTests : IDisposable
    {
        private readonly StandIn s = new StandIn();
        /// <summary>
        /// This is a field initializer, so it captures the version before the constructor sets 2.
        /// Dispose restores it because API_VERSION is static and other test classes read it.
        /// </summary>
        private readonly uint m_apiVersion = iBtAudioSdk.API_VERSION;

        public HfpTests()
        {
            iBtAudioSdk.API_VERSION = 2;
            s.Start();
        }

        public void Dispose()
        {
            iBtAudioSdk.API_VERSION = m_apiVersion;
            s.Dispose();
        }

        /// <summary>
        /// The reservation's result is not checked; if it failed, the connect assert would see
        /// IBT_SDK_ERR_PRF_NOT_RESERVED.
        /// </summary>
        private void Connect()
        {
            s.Sdk.iBTProfileReserveProfile(StandIn.Phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpConnect());
        }

        /// <summary>
        /// The current calls as "id:number:status:mprty", in id order.
        /// </summary>
        private string Calls()
        {
            // The list comes back as the return value, and its status comes back through
            // LastError.
            List<iBTSdkCLCCResult> calls = s.Sdk.iBTProfileHfpQueryListCurrentCalls();
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.LastError);
            // An empty list gives an empty string, which is how the tests check that every call
            // ended.
            return string.Join(" ", calls.Select(c => c.id + ":" + c.number + ":" + c.status + ":" + c.mprty));
        }

        [Fact]
        public void ConnectNeedsTheReservationAndDisconnectEndsTheCalls()
        {
            // Without a reservation, connect is refused; without a connection, dial is refused.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NOT_RESERVED, s.Sdk.iBTProfileHfpConnect());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileHfpDial("5550123"));

            Connect();

            // Connecting records an HFP_HF_CONNECT event for the phone as the last event.
            iBTSdkEvtPrfInstEvt connected = s.Events.Last().Data.prfEvt;
            Assert.Equal(StandIn.Phone, connected.devUid);
            Assert.Equal(EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE, connected.prfInstId);
            // Both sides go through int, so the check does not depend on the enum type of evtCode.
            Assert.Equal((int)EiBtSdkHfpEventCode.HFP_HF_CONNECT, (int)connected.evtCode);
            // Each connection starts with the data file's call +15550199 at status 4; the accept
            // test moves it to 0.
            Assert.Equal("1:+15550199:4:0", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpDisconnect());
            // A second disconnect finds no connection.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileHfpDisconnect());
            s.Sdk.iBTProfileHfpConnect();
            // Releasing the reservation also drops the connection, so hangup afterwards gets
            // IBT_SDK_ERR_DEV_NOT_RDY.
            s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_DEV_NOT_RDY, s.Sdk.iBTProfileHfpHangup());
        }

        [Fact]
        public void DialHoldsTheActiveCallAndRedialAndMemoryDialUseTheirNumbers()
        {
            Connect();
            // Before any dial, redial returns IBT_SDK_ERR_BAD_PARM.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpRedial());

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpDial("+15550123"));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpDial("5550456"));
            // Each dial adds the next id at status 0 and moves the call that was at 0 to 1. After
            // the first dial, call 2 is at 0. After the second, call 3 is at 0 and call 2 at 1,
            // while call 1 stays at 4.
            Assert.Equal("1:+15550199:4:0 2:+15550123:1:0 3:5550456:0:0", Calls());
            List<iBTSdkCLCCResult> calls = s.Sdk.iBTProfileHfpQueryListCurrentCalls();
            // Only the data file's call has dir 1.
            Assert.Equal(new byte[] { 1, 0, 0 }, calls.Select(c => c.dir));
            Assert.Equal(new byte[] { 0, 0, 0 }, calls.Select(c => c.mode));
            // The numbers with a leading + come back with type 145, and the one without with 129.
            Assert.Equal(new byte[] { 145, 145, 129 }, calls.Select(c => c.type));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpRedial());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpMemoryDial(2));
            // Redial repeats the last dialled number 5550456 as call 4, and memory slot 2 gives
            // 5550142 as call 5. Each new call again pushes the previous status 0 call to 1.
            Assert.Equal("1:+15550199:4:0 2:+15550123:1:0 3:5550456:1:0 4:5550456:1:0 5:5550142:0:0", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpMemoryDial(9));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpDial(""));
        }

        [Fact]
        public void AcceptAnswersTheRingingCallAndHangupEndsOrTurnsItDown()
        {
            Connect();

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpAcceptCall());
            // Accept moves call 1 from status 4 to 0. With no status 4 call left, a second accept
            // is an invalid command.
            Assert.Equal("1:+15550199:0:0", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpAcceptCall());
            // Hangup ends the active call; a second hangup finds no call to end.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpHangup());
            Assert.Equal("", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpHangup());
            s.Sdk.iBTProfileHfpDisconnect();
            // Reconnecting brings the ringing data call back, and hangup removes that call too.
            s.Sdk.iBTProfileHfpConnect();
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpHangup());
            Assert.Equal("", Calls());
        }

        [Fact]
        public void HoldMergeConsultReleaseAndLeaveActOnTheCallsGiven()
        {
            Connect();
            s.Sdk.iBTProfileHfpDial("5550123");
            s.Sdk.iBTProfileHfpDial("5550456");
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpHoldCall());
            // Hold swaps the two dialled calls: call 2 goes from 1 to 0 and call 3 from 0 to 1.
            Assert.Equal("1:+15550199:4:0 2:5550123:0:0 3:5550456:1:0", Calls());

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpMerge());
            // Merge sets calls 2 and 3 to status 0 with mprty 1, and the status 4 call keeps mprty
            // 0. A second merge has nothing to join.
            Assert.Equal("1:+15550199:4:0 2:5550123:0:1 3:5550456:0:1", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpMerge());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpPrivateConsultation(3));
            // Consulting call 3 takes it out of the conference at status 0, mprty 0, and holds
            // call 2 at status 1 with mprty still 1.
            Assert.Equal("1:+15550199:4:0 2:5550123:1:1 3:5550456:0:0", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpIndexedCallRelease(2));
            Assert.Equal("1:+15550199:4:0 3:5550456:0:0", Calls());
            // Id 2 no longer exists after its release, and id 6 was never used, so both get
            // IBT_SDK_ERR_BAD_PARM.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpIndexedCallRelease(2));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpPrivateConsultation(6));
            // Leaving the conference ends every call, including the status 4 one, after which
            // leaving and hold have no call to act on.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpRemoveSelfFromConference());
            Assert.Equal("", Calls());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpRemoveSelfFromConference());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpHoldCall());
        }

        [Fact]
        public void DtmfNeedsAnActiveCallAndToneCharacters()
        {
            Connect();
            // With only the ringing call present, no call is active yet.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpSendDTMF("1"));
            s.Sdk.iBTProfileHfpAcceptCall();

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpSendDTMF("12#*D"));

            Assert.Equal((int)EiBtSdkHfpEventCode.HFP_HF_SEND_DTMF, (int)s.Events.Last().Data.prfEvt.evtCode);
            // Digits, #, * and D are accepted; the x makes the whole string IBT_SDK_ERR_BAD_PARM.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_BAD_PARM, s.Sdk.iBTProfileHfpSendDTMF("12x"));
        }

        [Fact]
        public void AudioChannelOpensAndClosesOnce()
        {
            Connect();

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpCreateAudioChannel());
            // Each direction succeeds once: a second create while open, or a second remove while
            // closed, is an invalid command.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpCreateAudioChannel());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileHfpRemoveAudioChannel());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INVALID_PRF_COMMAND, s.Sdk.iBTProfileHfpRemoveAudioChannel());
        }

        [Fact]
        public void VersionTwoCallsThrowUnderApiVersionOne()
        {
            Connect();
            // Lowered after connecting, so only the version gate differs; Dispose restores the
            // saved value.
            iBtAudioSdk.API_VERSION = 1;

            Assert.Throws<NotImplementedException>(() => s.Sdk.iBTProfileHfpCreateAudioChannel());
            Assert.Throws<NotImplementedException>(() => s.Sdk.iBTProfileHfpRemoveAudioChannel());
            Assert.Throws<NotImplementedException>(() => s.Sdk.iBTProfileHfpQueryListCurrentCalls());
            Assert.Throws<NotImplementedException>(() => s.Sdk.iBTProfileHfpIndexedCallRelease(1));
            Assert.Throws<NotImplementedException>(() => s.Sdk.iBTProfileHfpPrivateConsultation(1));
        }
    }
}
