using System;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using App.Shipping.Support;
using WeltaZo.Integration.DataObjects.Management;

namespace bJR
{
    /// <summary>
    /// The HTTP handler of the USPS API clients (PosApiClient, the token service): with the
    /// LogUspsMessages setting true it appends each request and response, with their bodies, to a
    /// daily file under Log\USPS\Messages; logging failures never affect the call.
    /// </summary>
    internal class UspsPosClientLoggingHandler : DelegatingHandler
    {
        public UspsPosClientLoggingHandler(HttpMessageHandler innerHandler)
            : base(innerHandler)
        {
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (!UspsApiInfo.LogMessages)
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            string requestBody = request.Content == null ? string.Empty : await request.Content.ReadAsStringAsync().ConfigureAwait(false);
            Write(string.Format("{0:s} {1} {2}{3}{4}", DateTime.Now, request.Method, request.RequestUri, Environment.NewLine, requestBody));
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            string responseBody = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            Write(string.Format("{0:s} {1} {2}{3}{4}", DateTime.Now, (int)response.StatusCode, response.ReasonPhrase, Environment.NewLine, responseBody));
            return response;
        }

        private static void Write(string text)
        {
            try
            {
                string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\USPS\Messages");
                Directory.CreateDirectory(directory);
                string path = Path.Combine(directory, "UspsMessages." + DateTime.Today.ToString("yyyyMMdd") + ".txt");
                lock (string.Intern(path))
                {
                    File.AppendAllText(path, text + Environment.NewLine);
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Appends one line per slow USPS API call (UspsTimeTakenLogThreshold) to a file under
    /// Log\USPS\TT whose name follows the UspsTimeTakenLogFileInterval setting (Week when unset,
    /// Day when not an interval), as the other carriers' time-taken logs do.
    /// </summary>
    internal static class UspsTimeTakenLogger
    {
        private enum LogFileInterval { QuarterHour, HalfHour, Hour, Day, Week, Month, Year }

        private static string LogFileName
        {
            get
            {
                string setting = UspsApiInfo.TimeTakenLogFileInterval;
                LogFileInterval interval = string.IsNullOrEmpty(setting) ? LogFileInterval.Week : ShipmentHelpers.ParseEnum<LogFileInterval>(setting, LogFileInterval.Day);
                switch (interval)
                {
                    case LogFileInterval.QuarterHour:
                        return "UspsTimeTaken." + ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(15)).ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.HalfHour:
                        return "UspsTimeTaken." + ShipmentHelpers.gj(DateTime.Now, TimeSpan.FromMinutes(30)).ToString("yyyyMMdd-HH_mm") + ".txt";
                    case LogFileInterval.Hour:
                        return "UspsTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";
                    case LogFileInterval.Day:
                        return "UspsTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";
                    case LogFileInterval.Month:
                        return "UspsTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";
                    case LogFileInterval.Year:
                        return "UspsTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";
                    default:
                        return "UspsTimeTaken." + DateTime.Today.ToString("yyyy") + WeekOfYear(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
                }
            }
        }

        /// <summary>The ISO 8601 week: the week of the Thursday of the Monday-based week.</summary>
        private static int WeekOfYear(DateTime date)
        {
            int shift = (int)date.DayOfWeek - (int)DayOfWeek.Monday;
            if (shift < 0)
            {
                shift = 6;
            }
            return (date.AddDays(3 - shift).DayOfYear - 1) / 7 + 1;
        }

        public static void WriteLog(string line)
        {
            string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\USPS\TT");
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, LogFileName);
            lock (string.Intern(path))
            {
                using (var stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (var writer = new StreamWriter(stream))
                {
                    writer.WriteLine(line);
                }
            }
        }
    }
}
