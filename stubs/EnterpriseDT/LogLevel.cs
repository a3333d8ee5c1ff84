// Stand-in for part of the edtFTPnet library (EnterpriseDT.Util.Debug), which no package registry
// serves: only the members that 003's FtpHelper and SecureFtpHelper use.
using System;
using System.IO;

namespace EnterpriseDT.Util.Debug
{
    /// <summary>
    /// How much the FTP connections write to their log file.
    /// </summary>
    public enum LogLevel
    {
        Off,
        Error,
        Warning,
        Information,
        Debug,
        All,
    }

    /// <summary>
    /// Appends lines to the log file that FTPConnection.LogFile names, up to FTPConnection.LogLevel.
    /// </summary>
    internal static class FtpLog
    {
        internal static void Write(LogLevel level, string format, params object[] args)
        {
            string file = EnterpriseDT.Net.Ftp.FTPConnection.LogFile;
            if (level == LogLevel.Off || level > EnterpriseDT.Net.Ftp.FTPConnection.LogLevel || string.IsNullOrEmpty(file))
                return;
            lock (typeof(FtpLog))
            {
                File.AppendAllText(file, string.Format("{0:u} {1} {2}{3}", DateTime.Now, level, string.Format(format, args), Environment.NewLine));
            }
        }
    }
}
