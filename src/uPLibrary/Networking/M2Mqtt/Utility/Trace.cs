/*
 * Routes trace messages to one settable TraceListener delegate. With no listener every call does
 * nothing, and WriteLine also filters messages by a level mask.
 */
using System.Diagnostics;

namespace uPLibrary.Networking.M2Mqtt.Utility
{
    public static class Trace
    {

        public static TraceLevel TraceLevel;

        public static WriteTrace TraceListener;

        /// <summary>
        /// Calls are compiled away unless DEBUG is defined where they are made, and no level check
        /// applies.
        /// </summary>
        [Conditional("DEBUG")]
        public static void Debug(string format, params object[] args)
        {
            if (TraceListener != null)
            {
                TraceListener(format, args);
            }
        }
        public static void WriteLine(TraceLevel level, string format)
        {
            // A message passes when level and TraceLevel share a bit; TraceLevel defaults to zero,
            // so WriteLine prints nothing until TraceLevel is set.
            if (TraceListener != null && (level & TraceLevel) > 0)
            {
                TraceListener(format);
            }
        }
        public static void WriteLine(TraceLevel level, string format, object arg1)
        {
            if (TraceListener != null && (level & TraceLevel) > 0)
            {
                TraceListener(format, arg1);
            }
        }
        public static void WriteLine(TraceLevel level, string format, object arg1, object arg2)
        {
            if (TraceListener != null && (level & TraceLevel) > 0)
            {
                TraceListener(format, arg1, arg2);
            }
        }
        public static void WriteLine(TraceLevel level, string format, object arg1, object arg2, object arg3)
        {
            if (TraceListener != null && (level & TraceLevel) > 0)
            {
                TraceListener(format, arg1, arg2, arg3);
            }
        }
    }
}
