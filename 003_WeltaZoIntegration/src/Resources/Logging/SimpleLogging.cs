using System;
using System.Diagnostics;

namespace WeltaZo.Integration.Resources.Logging
{
    /// <summary>
    /// Writes errors and notes to the trace listeners configured for the application, each entry
    /// marked with its source and entry type.
    /// </summary>
    public class SimpleLogging
    {
        /// <summary>
        /// The source named on entries that do not name their own.
        /// </summary>
        public const string DefaultSource = "WeltaZo";

        public void Log(Exception ex)
        {
            Log(DefaultSource, ex == null ? string.Empty : ex.ToString(), EventLogEntryType.Error);
        }

        public void Log(string message)
        {
            Log(DefaultSource, message, EventLogEntryType.Error);
        }

        public void Log(string message, EventLogEntryType entryType)
        {
            Log(DefaultSource, message, entryType);
        }

        public void Log(string source, string message, EventLogEntryType entryType)
        {
            Trace.WriteLine(string.Format("{0:u} {1} {2}: {3}", DateTime.Now, source, entryType, message));
            Trace.Flush();
        }
    }
}
