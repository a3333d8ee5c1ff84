/*
 * Writes messages to the Windows event log, using Warning level and the "WeltaZo" source when
 * these are not given.
 */
using System.Diagnostics;

namespace WeltaZo.Plugins {
    public class Logger {
        public void Log(string message) {
            // A one-argument call logs as a Warning.
            Log(message, EventLogEntryType.Warning);
        }

        public void Log(string message, EventLogEntryType entry) {
            // All two-argument calls log under the "WeltaZo" source.
            Log("WeltaZo", message, entry);
        }

        public void Log(string source, string message, EventLogEntryType entry) {
            EventLog.WriteEntry(source, message, entry);
        }
    }
}
