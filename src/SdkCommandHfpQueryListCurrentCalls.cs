/*
 * Fetches the current call list from the native HFP layer and copies it into managed structs.
 * SendCommand receives a pointer and an element count. Only when HandleResponse accepts the status
 * does it read that many consecutive iBTSdkCLCCResult structs into a new list. currentCallList
 * then exposes that list, or an empty one if no query has succeeded.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace iBTProfile
{
    /// <summary>
    ///     Class implementing #IBT_PROFILE_HFP_QUERY_LIST_CURRENT_CALLS command
    /// </summary>
    class SdkCommandHfpQueryListCurrentCalls : iBtAudioSdkCommand
    {
        List<iBTSdkCLCCResult> m_currentCallList;

        public List<iBTSdkCLCCResult> currentCallList
        {
            get
            {
                DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
                DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);

                // Before the first successful query, each get returns a new empty list, so items
                // added to it are not kept.
                if (m_currentCallList != null)
                {
                    return m_currentCallList;
                }

                return new List<iBTSdkCLCCResult>();
            }
        }

        public SdkCommandHfpQueryListCurrentCalls()
            : base()
        {
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);

            m_cmd = EiBtAudioSdkCommands.IBT_PROFILE_HFP_QUERY_LIST_CURRENT_CALLS;

            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP);
        }

        public override bool SendCommand()
        {
            bool returnValue = false;
            DebugTrace.Entry(TRACE_SDK_CMD_ERR_HFP);
            IntPtr ptrCurrentCallsList;
            EiBtSdkError returnStatus;
            UInt32 currentCallListSize;
            int sizeStruct;

            returnStatus = iBtAudioSdkImports.iBTProfileHfpQueryListCurrentCalls(out ptrCurrentCallsList,out currentCallListSize);

            returnValue = HandleResponse(returnStatus);

            if (returnValue)
            {
                sizeStruct = Marshal.SizeOf(typeof(iBTSdkCLCCResult));
                // Each successful query replaces the old list. On failure, the previous list stays
                // in place.
                m_currentCallList = new List<iBTSdkCLCCResult>();

				{
                    iBTSdkCLCCResult currentCall;

                    for (uint i = 0; i < currentCallListSize; i++)
                    {
                        // Element i starts i * sizeStruct bytes past the pointer; with struct size
                        // S, the third element (i = 2) is read at offset 2S.
                        currentCall = (iBTSdkCLCCResult)Marshal.PtrToStructure(IntPtr.Add(ptrCurrentCallsList, sizeStruct*(int)i), typeof(iBTSdkCLCCResult));
                        m_currentCallList.Add(currentCall);
                    }
                }
            }
            DebugTrace.Exit(TRACE_SDK_CMD_ERR_HFP, "Result=" + returnValue + ", Err=" + returnStatus);

            return returnValue;
        }
    }
}
