/*
 * Appends text lines to an .xml-named file in a Log folder under the application base directory,
 * but only when LoggingEnabled is on in the EvsaDex settings. Each read of LogFile builds the name
 * from the current time to the millisecond, so Append calls normally write separate files.
 */
using System;
using System.IO;

using WeltaZo.Plugins.Extensions;

namespace WeltaZo.EvsaDex
{
    class LogFileHelper
    {
        public static bool IsEnabled
        {
            get
            {
                return WeltaZo.Plugins.Extensions.EvsaDexConfigurationsLoader.GetEvsaDexSettings().LoggingEnabled;
            }
        }

        public static FileInfo LogFile
        {
            get 
            {
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "ServiceLog" + DateTime.Now.ToString("_yyyyMMdd_HH-mm-ss-fff") + ".xml"));
            }
        }

        public static void Append(string message)
        {
            if (IsEnabled)
            {
                // The folder is created on first use, because opening a FileStream in a missing
                // directory throws.
                if (LogFile.Directory.Exists == false)
                {
                    Directory.CreateDirectory(LogFile.Directory.FullName);
                }

                using(FileStream logFileStream = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using(StreamWriter logFileWriter = new StreamWriter(logFileStream))
                {
                    logFileWriter.WriteLine(message);
                }
            }
        }
    }
}
