// Stand-in for the maker's logging library (SyraZo.Tools.LogClassWriter): writes entries to the system
// event log, log "Application", source "ConfigDeployIIS" (created when missing). Under Mono the log is
// kept in files when MONO_EVENTLOG_TYPE=local:<folder> is set.
using System;
using System.Diagnostics;

namespace SyraZo.Tools
{
    public static class LogClassWriter
    {
        private const string Source = "ConfigDeployIIS";

        // The entry text is "[tag] message". Never throws: callers write from catch blocks.
        public static void WriteInEventViewer(string message, EventLogEntryType type, string tag)
        {
            try
            {
                if (!EventLog.SourceExists(Source)) EventLog.CreateEventSource(Source, "Application");
                EventLog.WriteEntry(Source, "[" + tag + "] " + message, type);
            }
            catch (Exception)
            {
                // No event log available to this user.
            }
        }
    }
}
