/*
 * Appends STP web service messages to a log file under Log\STP in the application folder, but only
 * when the LogSwsimMessages setting is true. Password element contents are masked before writing,
 * and a static lock serializes writers. With STP certification enabled, the file is named by a
 * time slot; otherwise there is one XML-named file per day.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace StpLogging
{
    internal class StpMessageLog
    {
        public static bool LogMessagesEnabled
        {
            get
            {
                string logEbSwsimMessage = ConfigurationManager.AppSettings["LogSwsimMessages"];
                // A missing, empty or unparsable value, such as "yes", leaves logging off.
                if (!string.IsNullOrEmpty(logEbSwsimMessage) && bool.TryParse(logEbSwsimMessage, out var result))
                {
                    return result;
                }

                return false;
            }
        }

        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Matches Password elements with or without a namespace prefix, in any case, so
        /// &lt;ns:PASSWORD&gt;abc&lt;/ns:PASSWORD&gt; becomes
        /// &lt;ns:PASSWORD&gt;*****&lt;/ns:PASSWORD&gt;. The content is masked only if it holds no
        /// '&lt;'.
        /// </summary>
        private static readonly Regex PasswordPattern = new Regex(@"(?<open><(?:\w+:)?Password>)[^<]*(?<close></(?:\w+:)?Password>)", RegexOptions.IgnoreCase);

        public static FileInfo LogFile
        {
            get
            {
                if (IsCertificationEnabled)
                {
                    // The value gj returns for the current time and a five-minute span supplies
                    // the date, hour and minute in the file name.
                    var quarterHour = App.Shipping.Support.ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(5));
                    var filename = "Swsim." + quarterHour.ToString("yyyyMMdd-HH_mm") + ".log";
                    return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\STP"), filename));
                }
                // Outside certification the name uses the year and the day of the year, so day 37
                // gives a name ending in .37.xml.
                var filename2 = string.Format("StpLog.{0}.{1}.xml", DateTime.Today.Year, DateTime.Today.DayOfYear);
                return new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log\\STP"), filename2));
            }
        }

        public static void Write(string message)
        {
            if (LogMessagesEnabled)
            {
                if (message != null)
                {
                    message = PasswordPattern.Replace(message, "${open}*****${close}");
                }

                // The lock only orders writes within this process, and FileShare.ReadWrite lets
                // other handles keep the file open meanwhile.
                lock (SyncRoot)
                {
                    if (!LogFile.Directory.Exists)
                    {
                        Directory.CreateDirectory(LogFile.Directory.FullName);
                    }

                    using (var fileStream = new FileStream(LogFile.FullName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {
                        using (var writer = new StreamWriter(fileStream))
                        {
                            writer.WriteLine(message);
                        }
                    }
                }
            }
        }

        private static bool IsCertificationEnabled
        {
            get
            {
                // Certification counts as on only when an STP entry exists (matched ignoring case)
                // and it is Enabled.
                var certificationInfo = WeltaZo.Integration.Resources.WeltaZoConfig.GetCertificationInfo().FirstOrDefault(c => c.Abbreviation.Equals("STP", StringComparison.CurrentCultureIgnoreCase));
                if (certificationInfo != null && certificationInfo.Enabled)
                {
                    return true;
                }
                return false;
            }
        }


    }
}
