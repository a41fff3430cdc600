/*
 * Writes method entry, exit and event lines to System.Diagnostics.Trace when a registry value
 * turns tracing on. Entry, Event and Exit let the compiler fill in the caller's member name, file
 * path and line number. They then pass everything to one formatter, which builds the line and
 * writes it under a category. The flag is read only in the constructor, so a registry change takes
 * effect only in a new instance. When the flag is off, each call returns without writing.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace iBTProfile
{
    public class iBTAudioTrace
    {
        private const string IBT_REG_KEY = "SDKDebug";
        private const string IBT_REG_PATH_32 = "SOFTWARE\\Intel\\WELVEMEX\\AudioService\\";
        /// <summary>
        /// On a 64-bit OS the key is read from the Wow6432Node view.
        /// </summary>
        private const string IBT_REG_PATH_64 = "SOFTWARE\\Wow6432Node\\Intel\\WELVEMEX\\AudioService";
        
        public bool mTraceEnabled { get; private set; }

        public iBTAudioTrace()
        {
            mTraceEnabled = QueryTraceState();

            // AutoFlush is a process-wide Trace setting, so turning it on here affects every Trace
            // writer in the process, not just this instance.
            if (mTraceEnabled == true ) { Trace.AutoFlush = true; }
        }

        private bool QueryTraceState()
        {
            // Written unconditionally, before the flag is known.
            Trace.WriteLine("Enter Query Trace State");
            string RegistryPath =  Environment.Is64BitOperatingSystem ? IBT_REG_PATH_64  : IBT_REG_PATH_32  ;

            try
            {
                // Registry.LocalMachine turns into its name, HKEY_LOCAL_MACHINE, giving the full
                // path GetValue expects; the default 0 comes back when the key exists but the
                // value does not, and null when the key itself is missing.
                object value = Registry.GetValue(Registry.LocalMachine + @"\" + RegistryPath, IBT_REG_KEY, 0);
                if (value == null)
                {
                    Trace.WriteLine("Reg Get Value failed to return a value");
                }
                // Only an int above zero turns tracing on; a string such as "1", a missing key
                // (null) or the default 0 all give false.
                return (value is int ? (int)value > 0 : false);
            }
            catch (Exception Ex)
            {
                // Any registry failure is logged and treated as tracing off.
                Trace.WriteLine("Exception: " + Ex.Message + "\r\nTrace: " + Ex.StackTrace);
            }
            return false;
        }

        private void TraceEvent(EiBtTraceType Type, string Message, string Category, string FunctionName, String FilePath, int LineNumber)
        {
            string traceMessage = string.Empty;
            if (mTraceEnabled)
            {
                // Plain events get no sign prefix.
                switch (Type)
                {
                    case EiBtTraceType.IBT_TRACE_ENTRY:
                        traceMessage = traceMessage + "+";
                        break;
                    case EiBtTraceType.IBT_TRACE_EXIT:
                        traceMessage = traceMessage + "-";
                        break;
                }

                traceMessage = traceMessage + FunctionName;

                // The text is empty here only when no sign was added and FunctionName is empty;
                // only then is the colon left out.
                if (traceMessage != string.Empty)
                {
                    traceMessage = traceMessage + ": ";
                }

                traceMessage = traceMessage + Message;

                if (traceMessage != string.Empty)
                {
                    traceMessage = traceMessage + " ";
                }

                // The substring keeps the last backslash, so "C:\src\A.cs" gives "\A.cs". A path
                // with no backslash is kept whole.
                traceMessage = traceMessage + "(" + FilePath.Substring(Math.Max(FilePath.LastIndexOf('\\'), 0)) + "@" + LineNumber + ")";

                // Category is passed as Trace's category prefix; Event and Exit default it to
                // null.
                Trace.WriteLine(traceMessage,Category);
            }
        }

        /// <summary>
        /// The compiler fills the caller attributes only when the caller leaves those arguments
        /// out.
        /// </summary>
        public void Entry(string Category , [CallerMemberName] string FunctionName = "", [CallerFilePath] String FilePath = "", [CallerLineNumber] int LineNumber = 0)
        {
            TraceEvent(EiBtTraceType.IBT_TRACE_ENTRY, string.Empty, Category, FunctionName, FilePath, LineNumber);
        }

        public void Event(string Message, string Category = null, [CallerMemberName] string FunctionName = "", [CallerFilePath] String FilePath = "", [CallerLineNumber] int LineNumber = 0)
        {
            TraceEvent(EiBtTraceType.IBT_TRACE_EVENT, Message, Category , FunctionName, FilePath, LineNumber);
        }

        /// <summary>
        /// Exit can carry a result message, which Entry has no parameter for.
        /// </summary>
        public void Exit(string Message = "", string Category = null, [CallerMemberName] string FunctionName = "",  [CallerFilePath] String FilePath = "", [CallerLineNumber] int LineNumber = 0)
        {
            TraceEvent(EiBtTraceType.IBT_TRACE_EXIT, Message, Category, FunctionName, FilePath, LineNumber);
        }
        
    }

}
