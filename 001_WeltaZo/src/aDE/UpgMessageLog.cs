using System;
using System.Configuration;
using System.IO;

namespace aDE {
/// <summary>
/// Writes raw service messages to text files under the application's Log folder when the
/// LogUpgMessages setting is true.
/// </summary>
internal class UpgMessageLog {
    /// <summary>
    ///     Determines whether to log DALSALOR adapter services to the text log file.
    /// </summary>
    public static bool IsEnabled => Convert.ToBoolean(ConfigurationManager.AppSettings["LogUpgMessages"]);

    /// <summary>
    ///     Returns the file path for the DALSALOR Freight Rate API file log.
    /// </summary>
    public static FileInfo RateLogFile
        => new FileInfo(Path.Combine(
            Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "Log"),
            string.Format(
                "DalsalorFreightRateApiLog_{0}.txt",
                DateTime.Now.ToString("yyyyMMddHHmmssfff"))));

    /// <summary>
    ///     Returns the file path for the DALSALOR Freight Ship API file log.
    /// </summary>
    public static FileInfo ShipLogFile
        => new FileInfo(Path.Combine(
            Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "Log"),
            string.Format(
                "DalsalorFreightShipApiLog_{0}.txt",
                DateTime.Now.ToString("yyyyMMddHHmmssfff"))));

    /// <summary>
    ///     Wraps the message within a StreamWriter and lock.
    /// </summary>
    /// <param name="message"></param>
    public static void LogRate(string message){
        // The setting is read again on every call, so logging can be switched on or off without a
        // restart.
        if (IsEnabled){
            // One lock serves both rate and ship logs, so writes from different threads never
            // interleave.
            lock (SyncRoot){
                // RateLogFile is evaluated again on each use, so the existence check and the write
                // can each see a different timestamped name.
                if (!RateLogFile.Directory.Exists)
                    Directory.CreateDirectory(RateLogFile.Directory.FullName);
                using (var fs = new FileStream(RateLogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)){
                    using (var sw = new StreamWriter(fs)){
                        sw.WriteLine(message);
                    }
                }
            }
        }
    }

    /// <summary>
    ///     Wraps the message within a StreamWriter and lock.
    /// </summary>
    /// <param name="message"></param>
    public static void LogShip(string message){
        if (IsEnabled){
            lock (SyncRoot){
                if (!ShipLogFile.Directory.Exists)
                    Directory.CreateDirectory(ShipLogFile.Directory.FullName);
                using (var fs = new FileStream(ShipLogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)){
                    using (var sw = new StreamWriter(fs)){
                        sw.WriteLine(message);
                    }
                }
            }
        }
    }

    private static readonly object SyncRoot = new object();
}
}
