/*
 * Tests start-up and shutdown, device and profile listing, counted reservations and SDP records
 * through StandIn. Each test declares its StandIn with using, so Dispose stops the SDK when the
 * method ends. The tests that need a running SDK start it themselves.
 */
using System.Collections.Generic;
using System.Linq;
using iBTProfile;
using Xunit;

namespace iBTProfile.Tests
{
    /// <summary>
    /// Start and stop, devices, profiles, reservations and SDP records, through iBtAudioSdk and
    /// the stand-in.
    /// </summary>
    public class SdkTests
    {
        [Fact]
        public void StartSendsEachDeviceToTheCallbackAndStopEndsIt()
        {
            using StandIn s = new StandIn();

            // A null callback makes initialization fail, even on a fresh instance.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INIT_FAIL, new iBtAudioSdk().iBTProfileInitialize(null));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Start());

            // Start-up sends one IBT_SDK_DEV_EVT_ADDED device event per device, the phone first
            // and then the speaker.
            Assert.Equal(new[] { StandIn.Phone, StandIn.Speaker }, s.Events.Select(e => e.Data.devEvt.devUid));
            Assert.All(s.Events, e => Assert.Equal(EiBtSdkMajorEventType.EVENT_DEV, e.Type));
            Assert.All(s.Events, e => Assert.Equal(EiBtSdkDeviceEvent.IBT_SDK_DEV_EVT_ADDED, e.Data.devEvt.evtCode));
            // While one SDK runs, starting it again or starting a second StandIn's instance both
            // fail.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INIT_FAIL, s.Start());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_INIT_FAIL, new StandIn().Start());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileUninitialize());
            // A second uninitialize finds nothing to stop.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_SDK_NOT_RDY, s.Sdk.iBTProfileUninitialize());
        }

        [Fact]
        public void CallsBeforeTheStartAreRefused()
        {
            using StandIn s = new StandIn();

            // Before start, the list is empty and LastError carries the refusal; the SDP call
            // returns it directly.
            Assert.Empty(s.Sdk.iBTProfileGetDeviceList(new List<EiBtProfileType>()));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_SDK_NOT_RDY, s.Sdk.LastError);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_SDK_NOT_RDY, s.Sdk.iBTProfileAddHfpSdpRecord(1, 0));
        }

        [Fact]
        public void DeviceListKeepsTheDevicesWithAnyFilteredProfile()
        {
            using StandIn s = new StandIn();
            s.Start();

            // MAP alone keeps only the phone. HFP or A2DP sink keeps both devices, and an empty
            // filter keeps every device.
            List<iBTSdkDevice> map = s.Sdk.iBTProfileGetDeviceList(new List<EiBtProfileType> { EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER });
            List<iBTSdkDevice> any = s.Sdk.iBTProfileGetDeviceList(new List<EiBtProfileType> { EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE, EiBtProfileType.A2DP_AUDIO_SINK_PRFTYPE });

            iBTSdkDevice phone = Assert.Single(map);
            Assert.Equal(StandIn.Phone, phone.address);
            Assert.Equal(2u, phone.ManufacturerId);
            Assert.Equal("Test Phone", phone.deviceName);
            Assert.Equal(new[] { "Test Phone", "Test Speaker" }, any.Select(d => d.deviceName));
            Assert.Equal(2, s.Sdk.iBTProfileGetDeviceList(new List<EiBtProfileType>()).Count);
        }

        [Fact]
        public void ProfileListGivesTheDevicesProfiles()
        {
            using StandIn s = new StandIn();
            s.Start();
            s.Sdk.iBTProfileReserveProfile(StandIn.Phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE);

            List<iBTSdkPrfInstData> profiles = s.Sdk.iBTProfileGetDeviceProfileList(StandIn.Phone);

            // Profiles come back in the data file's order, each carrying the phone's address.
            Assert.Equal(new[] { EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER, EiBtProfileType.A2DP_AUDIO_SOURCE_PRFTYPE },
                profiles.Select(p => p.type));
            Assert.All(profiles, p => Assert.Equal(StandIn.Phone, p.address));
            // Only the reserved HFP entry shows 1, and it drops to 0 after the release.
            Assert.Equal(new[] { 1, 0, 0 }, profiles.Select(p => p.reserved));
            s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE);
            Assert.Equal(0, s.Sdk.iBTProfileGetDeviceProfileList(StandIn.Phone)[0].reserved);
            Assert.Empty(s.Sdk.iBTProfileGetDeviceProfileList(0x42));
            // An unknown address gives an empty list and IBT_SDK_ERR_UNKNOWN_DEV in LastError.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_UNKNOWN_DEV, s.Sdk.LastError);
        }

        [Fact]
        public void ReservationsAreCountedAndTheLastReleaseSendsItsEvent()
        {
            using StandIn s = new StandIn();
            s.Start();
            // Clearing drops the two start-up device events, so only events raised from here on
            // are counted.
            s.Events.Clear();
            EiBtProfileType hfp = EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE;

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileReserveProfile(StandIn.Phone, hfp));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileReserveProfile(StandIn.Phone, hfp));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, hfp));
            // Reserving raises no event, and a release that leaves one reservation standing raises
            // none either.
            Assert.Empty(s.Events);
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, hfp));
            // The second release ends the last reservation and raises exactly one release event
            // for the phone's HFP.
            SdkEvent released = Assert.Single(s.Events);
            Assert.Equal(EiBtSdkMajorEventType.EVENT_PRFINSTREL, released.Type);
            Assert.Equal(StandIn.Phone, released.Data.prfRel.devUid);
            Assert.Equal(hfp, released.Data.prfRel.prfInst);
            // With no reservation left, release is refused.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NOT_RESERVED, s.Sdk.iBTProfileReleaseProfile(StandIn.Phone, hfp));
            // The speaker has no HFP audio gateway profile, and 0x42 is no known device.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NA, s.Sdk.iBTProfileReserveProfile(StandIn.Speaker, hfp));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_UNKNOWN_DEV, s.Sdk.iBTProfileReserveProfile(0x42, hfp));
        }

        [Fact]
        public void HfpRecordIsAddedOnceAndRemovedOnce()
        {
            using StandIn s = new StandIn();
            s.Start();

            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileAddHfpSdpRecord(3, 0x1F));
            // A second add while the record exists gets IBT_SDK_ERR_PRF_EXITS, and a second remove
            // gets IBT_SDK_ERR_PRF_NA.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_EXITS, s.Sdk.iBTProfileAddHfpSdpRecord(3, 0x1F));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileRemoveHfpSdpRecord());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NA, s.Sdk.iBTProfileRemoveHfpSdpRecord());
        }

        [Fact]
        public void WithdrawingTheMapRecordLeavesTheHfpRecord()
        {
            using StandIn s = new StandIn();
            s.Start();
            s.Sdk.iBTProfileAddHfpSdpRecord(3, 0x1F);

            // The MAP record is added and removed independently; the HFP record added earlier can
            // still be removed afterwards.
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileAddMapSdpRecord(4, 0x1005, 0x7F));
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileRemoveMapSdpRecord());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_PRF_NA, s.Sdk.iBTProfileRemoveMapSdpRecord());
            Assert.Equal(EiBtSdkError.IBT_SDK_ERR_NONE, s.Sdk.iBTProfileRemoveHfpSdpRecord());
        }
    }
}
