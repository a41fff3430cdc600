/*
 * Marks a trace line as a plain event, a method entry or an exit.
 */
namespace iBTProfile
{
    public enum EiBtTraceType
    {
        IBT_TRACE_EVENT = 0,
        IBT_TRACE_ENTRY = 1,
        IBT_TRACE_EXIT = 2,
    }
}
