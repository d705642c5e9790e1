/*
 * Sends UTC-timestamped messages through every configured trace listener and can create missing
 * log folders for listeners whose initializeData holds a file path. Exceptions go out as errors
 * with call stacks, and other objects go out as information.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Orange.UpdateConfiguration
{
    public static class Log
    {
        public static void init()
        {
            foreach (TraceListener listen in Trace.Listeners)
            {
                try
                {
                    // Reads the private initializeData field by reflection. Any failure, such as a
                    // field not found, lands in the empty catch so the next listener is still
                    // tried.
                    var initializeData = listen.GetType().GetField("initializeData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(listen) as string;
                    var directoryName = Path.GetDirectoryName(initializeData);
                    if (initializeData != null && !Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                }
                catch { }
            }
        }

        public static void WriteLog(object obj)
        {
            string msg = obj.ToString();
            if (obj is Exception)
            {
                foreach (TraceListener listener in Trace.Listeners)
                {
                    // Call stacks stay enabled until the next non-exception message clears them.
                    listener.TraceOutputOptions = TraceOptions.Callstack;
                }

                // The timestamp is converted to UTC and formatted with the current culture.
                Trace.TraceError(DateTime.Now.ToUniversalTime().ToString() + " | " + msg);
            }
            else
            {
                foreach (TraceListener listener in Trace.Listeners)
                {
                    // Removes only the Callstack flag, keeping any other output options.
                    listener.TraceOutputOptions &= ~TraceOptions.Callstack;
                }

                Trace.TraceInformation(DateTime.Now.ToUniversalTime().ToString() + " | " + msg);
            }
        }
    }
}
