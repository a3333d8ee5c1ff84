/*
 * Appends lines to a log file under Log\Fdx whose name encodes the current period, so a new file
 * starts each period. The period comes from the FwsTimeTakenLogFileInterval app setting.
 * LogFileName builds the name from it, and Append writes to that file.
 */
using WeltaZo.Plugins.Services.FdxAddressValidation;
using System;
using System.Configuration;
using System.IO;

namespace WeltaZo.Plugins.Services.FdxAddressValidation
{
	internal class TimedLogFileHelper
	{
		public enum LogFileInterval
		{
			/// <summary>
			/// Every 15 minutes
			/// </summary>
			QuarterHour,
			/// <summary>
			/// Every 30 minutes
			/// </summary>
			HalfHour,
			/// <summary>
			/// Every hour
			/// </summary>
			Hour,
			/// <summary>
			/// Every day
			/// </summary>
			Day,
			/// <summary>
			/// Every week
			/// </summary>
			Week,
			/// <summary>
			/// Every month
			/// </summary>
			Month,
			/// <summary>
			/// Every year
			/// </summary>
			Year
		};

		private static LogFileInterval NewLogFileEvery
		{
			get
			{
				// With no setting, files are weekly; a setting that names no interval gives daily
				// files.
				var v = ConfigurationManager.AppSettings["FwsTimeTakenLogFileInterval"];
				if (!string.IsNullOrEmpty(v))
					return Core.Helpers.ConvertToEnum<LogFileInterval>(v, LogFileInterval.Day);

				return LogFileInterval.Week;
			}
		}

		private static string LogFileName
		{
			get
			{
				switch (NewLogFileEvery)
				{
					case LogFileInterval.QuarterHour:
						// Rounding up names the file by the end of its quarter, so 10:07 writes to
						// the file ending 10_15.
						DateTime round15 = Core.Helpers.RoundUp(DateTime.Now, TimeSpan.FromMinutes(15));
						return "FwsTimeTaken." + round15.ToString("yyyyMMdd-HH_mm") + ".txt";
					case LogFileInterval.HalfHour:
						DateTime round30 = Core.Helpers.RoundUp(DateTime.Now, TimeSpan.FromMinutes(30));
						return "FwsTimeTaken." + round30.ToString("yyyyMMdd-HH_mm") + ".txt";
					case LogFileInterval.Hour:
						return "FwsTimeTaken." + DateTime.Now.ToString("yyyyMMdd-HH") + ".txt";
					case LogFileInterval.Day:
						return "FwsTimeTaken." + DateTime.Today.ToString("yyyyMMdd") + ".txt";
					case LogFileInterval.Week:
						// The name is the year plus a two-digit week, so week 7 appends 07 after
						// the four-digit year.
						return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + GetWeekOfYearDateTime(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
					case LogFileInterval.Month:
						return "FwsTimeTaken." + DateTime.Today.ToString("yyyyMM") + ".txt";
					case LogFileInterval.Year:
						return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + ".txt";
					default:
						return "FwsTimeTaken." + DateTime.Today.ToString("yyyy") + GetWeekOfYearDateTime(DateTime.Today).ToString().PadLeft(2, '0') + ".txt";
				}
			}
		}

		private static int GetWeekOfYearDateTime(DateTime dt)
		{
			// Converts the Sunday-based DayOfWeek to a Monday-based 0 to 6, then moves to that
			// week's Thursday and counts weeks from that Thursday's day of year. If the Thursday
			// is day 11, (11-1)/7+1 gives week 2.
			var day = (int)dt.DayOfWeek;
			//shift so Monday is 0 and Sunday is 6
			if (--day < 0)
				day = (int)DayOfWeek.Saturday;

			return ((dt.AddDays(3 - day).DayOfYear - 1) / 7) + 1;
		}

		public static void Append(string message)
		{
			var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\Fdx\");
			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			string filePath = Path.Combine(dir, LogFileName);

			// Interning gives one lock object per path string, so writers of the same file in this
			// process take turns; FileShare.ReadWrite lets other handles stay open on the file.
			lock (string.Intern(filePath))
			{
				using (FileStream writer = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
				{
					using (StreamWriter sw = new StreamWriter(writer))
					{
						sw.WriteLine(message);
					}
				}
			}
		}

	}
}
