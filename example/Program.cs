/*
 * Runs one session against the SDK in the order its calls depend on. It starts the SDK with
 * OnEvent as the callback, lists devices, reserves the first device's HFP and MAP profiles, adds
 * and removes SDP records, and places and inspects a call. It then browses and sends messages, and
 * finally releases the profiles and stops. Each result is printed through Show. OnEvent prints
 * each event and keeps the last MAP string in m_mapText, from which Main takes a message handle.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using iBTProfile;

namespace iBTProfile.Example
{
    /// <summary>
    /// The caller's part, as a GUI would play it: start the SDK, find the phone, reserve its
    /// profiles, place a call and read and send messages, printing what each call gives back.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The text of the last MAP event, copied out while inside the callback
        /// </summary>
        private static string m_mapText;

        /// <summary>
        /// Handles device, profile release and profile events; any other major type falls through
        /// the switch and is ignored.
        /// </summary>
        private static void OnEvent(EiBtSdkMajorEventType type, iBTSdkEvent evt)
        {
            switch (type)
            {
                case EiBtSdkMajorEventType.EVENT_DEV:
                    // X12 prints the address as twelve zero-padded hex digits, so 0x19C1A2B3C4
                    // prints as 0019C1A2B3C4.
                    Console.WriteLine("  event: {0} {1:X12}", evt.devEvt.evtCode, evt.devEvt.devUid);
                    break;
                case EiBtSdkMajorEventType.EVENT_PRFINSTREL:
                    Console.WriteLine("  event: released {0} on {1:X12}", evt.prfRel.prfInst, evt.prfRel.devUid);
                    break;
                case EiBtSdkMajorEventType.EVENT_PRFINST:
                    // The shared evtCode is printed as an HFP code when the event comes from the
                    // HFP audio gateway profile, and as a MAP code for any other profile.
                    bool hfp = evt.prfEvt.prfInstId == EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE;
                    Console.WriteLine("  event: {0}", hfp ? ((EiBtSdkHfpEventCode)evt.prfEvt.evtCode).ToString() : ((EiBtSdkMapEventCode)evt.prfEvt.evtCode).ToString());
                    if (evt.prfEvt.dataType == EiBtSdkEventDataType.MAP_MCE_STRING)
                    {
                        // The size field bounds the copy, so the text does not depend on a
                        // terminating zero.
                        m_mapText = Marshal.PtrToStringUTF8(evt.prfEvt.data.data, (int)evt.prfEvt.data.size);
                        // Trailing newlines are dropped and every further line is indented, so
                        // "a\nb\n" prints as four spaces and a, then four spaces and b.
                        Console.WriteLine("    " + m_mapText.TrimEnd('\n').Replace("\n", "\n    "));
                    }
                    break;
            }
        }

        private static void Show(EiBtAudioSdkCommands command, EiBtSdkError result)
        {
            // LibraryTests check that Strings has as many entries as the command enum has values.
            Console.WriteLine("{0}: {1}", iBtAudioSdk.Strings[command], result);
        }

        private static void Main()
        {
            iBtAudioSdk sdk = new iBtAudioSdk();
            // Every later call needs a started SDK; before this one, SdkTests show
            // IBT_SDK_ERR_SDK_NOT_RDY or an empty list.
            Show(EiBtAudioSdkCommands.IBT_SDK_INIT, sdk.iBTProfileInitialize(OnEvent));

            // A device is listed if it offers any one of these profiles, not necessarily both.
            List<EiBtProfileType> filter = new List<EiBtProfileType> { EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER };
            List<iBTSdkDevice> devices = sdk.iBTProfileGetDeviceList(filter);
            // The list call returns its status through LastError, so that is read straight after
            // it.
            Show(EiBtAudioSdkCommands.IBT_PROFILE_GET_DEVICE, sdk.LastError);
            foreach (iBTSdkDevice device in devices)
            {
                Console.WriteLine("  {0:X12} {1} (manufacturer {2})", device.address, device.deviceName, device.ManufacturerId);
                foreach (iBTSdkPrfInstData profile in sdk.iBTProfileGetDeviceProfileList(device.address))
                {
                    Console.WriteLine("    {0}", profile.type);
                }
            }
            if (devices.Count == 0)
            {
                return;
            }
            ulong phone = devices[0].address;

            // Connect calls return IBT_SDK_ERR_PRF_NOT_RESERVED unless the profile was reserved
            // first.
            Show(EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_GET, sdk.iBTProfileReserveProfile(phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE));
            Show(EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_GET, sdk.iBTProfileReserveProfile(phone, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER));
            // Adding the same record twice would give IBT_SDK_ERR_PRF_EXITS, and removing an
            // absent one IBT_SDK_ERR_PRF_NA, so each record is added once and then removed once.
            Show(EiBtAudioSdkCommands.IBT_PROFILE_ADD_SDP_HFP, sdk.iBTProfileAddHfpSdpRecord(1, 0x001F));
            Show(EiBtAudioSdkCommands.IBT_PROFILE_ADD_SDP_MAP, sdk.iBTProfileAddMapSdpRecord(2, 0x1005, 0x0000001F));
            Show(EiBtAudioSdkCommands.IBT_PROFILE_REMOVE_SDP_HFP, sdk.iBTProfileRemoveHfpSdpRecord());
            Show(EiBtAudioSdkCommands.IBT_PROFILE_REMOVE_SDP_MAP, sdk.iBTProfileRemoveMapSdpRecord());

            Show(EiBtAudioSdkCommands.IBT_PROFILE_HFP_CONNECT, sdk.iBTProfileHfpConnect());
            Show(EiBtAudioSdkCommands.IBT_PROFILE_HFP_DIAL, sdk.iBTProfileHfpDial("+15550123"));
            // The current call list throws NotImplementedException under version 1. API_VERSION is
            // static, so this setting applies to every iBtAudioSdk in the process.
            iBtAudioSdk.API_VERSION = 2;
            List<iBTSdkCLCCResult> calls = sdk.iBTProfileHfpQueryListCurrentCalls();
            Show(EiBtAudioSdkCommands.IBT_PROFILE_HFP_QUERY_LIST_CURRENT_CALLS, sdk.LastError);
            foreach (iBTSdkCLCCResult call in calls)
            {
                Console.WriteLine("  call {0}: {1} dir {2} status {3} mprty {4} type {5}", call.id, call.number, call.dir, call.status, call.mprty, call.type);
            }
            Show(EiBtAudioSdkCommands.IBT_PROFILE_HFP_HANGUP, sdk.iBTProfileHfpHangup());

            Show(EiBtAudioSdkCommands.IBT_PROFILE_MAP_CONNECT, sdk.iBTProfileMapConnect());
            // Folders are entered one CHILD step at a time from the root; asking for msg straight
            // from the root is refused.
            foreach (string folder in new[] { "telecom", "msg", "inbox" })
            {
                Show(EiBtAudioSdkCommands.IBT_PROFILE_MAP_SETFOLDER, sdk.iBTProfileMapSetFolder(EiBtSdkMapFolderFlag.CHILD, folder));
            }
            Show(EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetMessagesList, sdk.iBTProfileMapGetMessagesList());
            // m_mapText holds whatever MAP string event arrived last, here taken as the listing.
            if (!string.IsNullOrEmpty(m_mapText))
            {
                // Listing lines begin with the handle, so the text up to the first space is the
                // first message's handle, e.g. 20000100001 from "20000100001 unread Running late".
                string handle = m_mapText.Split(' ')[0];
                Show(EiBtAudioSdkCommands.IBT_PROFILE_MAP_GetMessage, sdk.iBTProfileMapGetMessage(handle, 0, 1));
            }
            string message = "On my way";
            // The length passed is the character count, 9 for this text.
            Show(EiBtAudioSdkCommands.IBT_PROFILE_MAP_SendMessage, sdk.iBTProfileMapSendMessage(message, (uint)message.Length));

            // The release that ends a profile's last reservation raises EVENT_PRFINSTREL, which
            // OnEvent prints.
            Show(EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_REL, sdk.iBTProfileReleaseProfile(phone, EiBtProfileType.HFP_AUDIO_GATEWAY_PRFTYPE));
            Show(EiBtAudioSdkCommands.IBT_PROFILE_PRF_INST_REL, sdk.iBTProfileReleaseProfile(phone, EiBtProfileType.MAP_MESSAGE_ACCESS_SERVER));
            Show(EiBtAudioSdkCommands.IBT_SDK_UNINIT, sdk.iBTProfileUninitialize());
        }
    }
}
