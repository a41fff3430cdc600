/*
 * Declares the client contract for the Bluetooth audio SDK as a chain of interfaces: setup and
 * version exchange first, then device listing and profile reservation by 64-bit device address,
 * then SDP record advertising, then the profile commands. HFP and MAP each extend the shared
 * profile layer along their own branch. An implementer of both branches therefore exposes one set
 * of setup and reservation members.
 */
using System;
using System.Collections.Generic;

namespace iBTProfile
{
    #region IBTPROCODE

    public interface IAudioSdkInit
    {
        /// <summary>
        /// Registers the callback that later device, profile and debug events arrive through; each
        /// event is tagged with an EiBtSdkMajorEventType.
        /// </summary>
        EiBtSdkError iBTProfileInitialize(iBtAudioSdkEventHandler funcCallback);
        EiBtSdkError iBTProfileUninitialize();
        /// <summary>
        /// The client passes its own version and gets a uint back, not an EiBtSdkError like the
        /// other setup calls.
        /// </summary>
        uint iBTProfileVersion(uint ClientVersion);
    }

    public interface IAudioSdkProfile : IAudioSdkInit
    {
        /// <summary>
        /// ProfileFilter limits the result to devices with the listed profile types; each device's
        /// address is the key the profile calls below take.
        /// </summary>
        List<iBTSdkDevice> iBTProfileGetDeviceList(List<EiBtProfileType> ProfileFilter );
        List<iBTSdkPrfInstData> iBTProfileGetDeviceProfileList(UInt64 DeviceAddress);
        EiBtSdkError iBTProfileReleaseProfile(UInt64 DeviceAddress, EiBtProfileType ProfileType);
        /// <summary>
        /// Reserve and release act on one device and profile type pair; the error set has separate
        /// codes for releasing an unreserved profile and reserving an already reserved one.
        /// </summary>
        EiBtSdkError iBTProfileReserveProfile(UInt64 DeviceAddress, EiBtProfileType ProfileType);
    }

    public interface IAudioSdkHfpSdp : IAudioSdkProfile
    { 
        /// <summary>
        /// The HFP record takes a byte channel and a 16-bit feature mask, while the MAP record
        /// below takes a 32-bit mask.
        /// </summary>
        EiBtSdkError iBTProfileAddHfpSdpRecord(byte ChannelNumber, ushort SupportedFeatures);
        EiBtSdkError iBTProfileRemoveHfpSdpRecord();
    }

    public interface IAudioSdkHfp : IAudioSdkHfpSdp
    {
        /// <summary>
        /// No HFP command here takes a device address, so these calls do not set which device is
        /// used.
        /// </summary>
        EiBtSdkError iBTProfileHfpConnect();
        EiBtSdkError iBTProfileHfpDisconnect();
        EiBtSdkError iBTProfileHfpDial(string Digits);
        EiBtSdkError iBTProfileHfpRedial();
        EiBtSdkError iBTProfileHfpMemoryDial(uint Index);
        EiBtSdkError iBTProfileHfpAcceptCall();
        EiBtSdkError iBTProfileHfpHangup();
        EiBtSdkError iBTProfileHfpMerge();
        EiBtSdkError iBTProfileHfpHoldCall();
        EiBtSdkError iBTProfileHfpSendDTMF(string Digits);
        EiBtSdkError iBTProfileHfpCreateAudioChannel();
        EiBtSdkError iBTProfileHfpRemoveAudioChannel();
        /// <summary>
        /// Returns the call list itself rather than an EiBtSdkError, so a failure can show only
        /// through the list's content.
        /// </summary>
        List<iBTSdkCLCCResult> iBTProfileHfpQueryListCurrentCalls();
        EiBtSdkError iBTProfileHfpIndexedCallRelease(uint Index);
        EiBtSdkError iBTProfileHfpPrivateConsultation(uint Index);
        EiBtSdkError iBTProfileHfpRemoveSelfFromConference();
    }

    public interface IAudioSdkMapSdP : IAudioSdkProfile
    {
        /// <summary>
        /// Besides the channel number, MAP takes an L2CAP PSM for its record.
        /// </summary>
        EiBtSdkError iBTProfileAddMapSdpRecord(byte ChannelNumber, ushort GeopL2capPsm, uint SupportedFeatures);
        EiBtSdkError iBTProfileRemoveMapSdpRecord();
    }

    public interface IAudioSdkMap : IAudioSdkMapSdP
    {
        EiBtSdkError iBTProfileMapConnect();
        EiBtSdkError iBTProfileMapDisconnect();
        EiBtSdkError iBTProfileMapGetFolderListing();
        EiBtSdkError iBTProfileMapGetMessagesList();
        EiBtSdkError iBTProfileMapGetMessage(string messageHandle, byte fileAttachment, byte charset);
        EiBtSdkError iBTProfileMapAbort();
        EiBtSdkError iBTProfileMapDeleteMessage(string messageHandle);
        EiBtSdkError iBTProfileMapSetMessageStatus(string messageHandle, byte StatusIndicator, byte Statusvalue);
        EiBtSdkError iBTProfileMapSendMessage(string Message, uint length);
        /// <summary>
        /// flag selects null, child, parent or root navigation as defined in EiBtSdkMapFolderFlag.
        /// </summary>
        EiBtSdkError iBTProfileMapSetFolder(EiBtSdkMapFolderFlag flag, string msg);
        EiBtSdkError iBTProfileMapUpdateInbox();
    }

    /// <summary>
    /// The whole SDK surface that iBtAudioSdk implements: the HFP and MAP sides together.
    /// </summary>
    public interface IiBtAudioSdk : IAudioSdkHfp, IAudioSdkMap
    {
    }

    #endregion //IBTPROCODE


}
