/*
 * Appends a timestamped shutdown record, with details of the exception that caused it, to a log
 * file named after the application assembly in its base directory. Two appSettings control it:
 * DisableLogMessages turns logging off, and IgnoreLogError decides whether a failure to write the
 * log is rethrown or swallowed.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace TELMELIN
{
    internal class Logger
    {
        /// <summary>
        /// Logging stays on unless the setting is present and parses as true.
        /// </summary>
        public static bool IsDisabled
        {
            get
            {
                var setting = ConfigurationManager.AppSettings["DisableLogMessages"];
                var output = false;
                if (!string.IsNullOrEmpty(setting) && bool.TryParse(setting, out output))
                {
                    return output;
                }
                return false;
            }
        }

        /// <summary>
        /// Defaults to true when the setting is missing or not a valid boolean, so write failures
        /// are swallowed unless the setting is explicitly "false".
        /// </summary>
        public static bool IgnoreLogError
        {
            get
            {
                var setting = ConfigurationManager.AppSettings["IgnoreLogError"];
                var output = false;
                if (!string.IsNullOrEmpty(setting) && bool.TryParse(setting, out output))
                {
                    return output;
                }
                return true;
            }
        }

        /// <summary>
        /// For an assembly named "App" this is App.log in the base directory.
        /// </summary>
        public static FileInfo LogFile
        {
            get
            {
                var dll = typeof(Program).Assembly.GetName().Name;
                return new FileInfo(Path.Combine(Path.Combine(new[] { AppDomain.CurrentDomain.BaseDirectory }), $"{dll}.log"));
            }
        }

        public static void RecordShutdown(Exception exception)
        {
            if (!IsDisabled)
            {
                try
                {
                    // Append mode keeps earlier records, and FileShare.ReadWrite lets other
                    // processes keep the file open while this writes.
                    using (var fs = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {
                        using (var wr = new StreamWriter(fs))
                        {
                            // The timestamp uses 24-hour local time, for example 20240131 14:05:09
                            // followed by the fixed text.
                            var discoverMessage = $"{DateTime.Now.ToString("yyyyMMdd HH:mm:ss")} {"Unexpected exception"} {"application shutting down"}";
                            wr.WriteLine(discoverMessage);
                            if (exception != null)
                            {
                                wr.WriteLine($"{exception.GetType().Name}{Environment.NewLine}Message: {exception.Message}{Environment.NewLine}Source: {exception.Source}{Environment.NewLine}Stack:{exception.StackTrace}");
                            }
                        }
                    }
                }
                catch
                {
                    // The original exception is rethrown only when IgnoreLogError is explicitly
                    // false.
                    if (!IgnoreLogError)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
