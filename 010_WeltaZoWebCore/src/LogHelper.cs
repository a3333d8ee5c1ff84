namespace WeltaZo.Web.Core
{
    using WeltaZo.Plugins;
    using System;

    /// <summary>
    /// Utility functions for logging exceptions.
    /// </summary>
    public sealed class LogHelper
    {
        /// <summary>
        /// A single Logger is shared by every caller of this static class.
        /// </summary>
        private static Logger logger = new Logger();

        private LogHelper()
        {
            // No public ctor, all members are static.
        }

        #region Information, Warnings and Errors

        /// <summary>
        /// Logs the exception and throws it to the caller
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <exception cref="Exception">The original exception.</exception>
        public static void LogAndThrow(Exception ex)
        {
            Log(ex, System.Diagnostics.EventLogEntryType.Error);
            // "throw ex" resets the stack trace, but the original trace has already been written
            // to the log above.
            throw ex;
        }

        /// <summary>
        /// Logs the informational message to the application message pump.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void LogInfo(string message)
        {
            Log(message, System.Diagnostics.EventLogEntryType.Information);
        }

        /// <summary>
        /// Logs the warning message to the application message pump.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void LogWarning(string message)
        {
            Log(message, System.Diagnostics.EventLogEntryType.Warning);
        }

        #endregion

        #region Logging

        /// <summary>
        /// Logs the message to the application message pump.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="eventLogEntryType">Type of the event log entry.</param>
        public static void Log(string message, System.Diagnostics.EventLogEntryType eventLogEntryType)
        {
            logger.Log("WeltaZo", message, eventLogEntryType);
        }

        /// <summary>
        /// Logs the exception as an error message to the application message pump.
        /// </summary>
        /// <param name="ex">The exception.</param>
        public static void Log(Exception ex)
        {
            Log(ex, System.Diagnostics.EventLogEntryType.Error);
        }

        /// <summary>
        /// Logs the exception to the application message pump.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="eventLogEntryType">Type of the event log entry.</param>
        public static void Log(Exception ex, System.Diagnostics.EventLogEntryType eventLogEntryType)
        {
            if (ex != null)
            {
                // The message and the stack trace each go on their own line.
                string formattedMessage =
                    string.Format(
                    "Error Type: {0}{1}Error Message: {2}{3}StackTrace: {4}",
                    ex.GetType().ToString(),
                    Environment.NewLine,
                    ex.Message,
                    Environment.NewLine,
                    ex.StackTrace);

                logger.Log("WeltaZo", formattedMessage, eventLogEntryType);

                if (ex.InnerException != null)
                {
                    // Each inner exception is logged as its own entry, always at Error level,
                    // whatever level was given for the outer exception.
                    Log(ex.InnerException);
                }
            }
        }

        #endregion
    }
}
